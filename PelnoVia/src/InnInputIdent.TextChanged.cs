using System;
using System.Drawing;

namespace PelnoVia
{
    public partial class InnInputIdent
    {
        /// <summary>Set while the handler recolours the box, so the recolouring does not re-enter it.</summary>
        private bool colouring;

        /// <summary>
        /// Live check while the number is typed: the description shows the length so far, and once 15 or 18
        /// characters are in, the region, age and sex of a valid number (or "无效身份证号码"); the birth date turns
        /// green, the sequence black and the check character red; the alert beside it names what is wrong.
        /// </summary>
        private void identCode_TextChanged(object sender, EventArgs e)
        {
            if (colouring || district == null) return;
            colouring = true;
            int caret = identCode.SelectionStart;
            try
            {
                string c = code;
                longIdent = c.Length != 15;
                identCode.SelectAll();
                identCode.SelectionColor = Color.Black;
                identCode.Select(caret, 0);
                alert.Text = "";
                if (c.Length == 15 || c.Length == 18)
                {
                    bool valid = SHARED.CheckIDCard(c);
                    Describe.Text = valid ? $"{city}　{age}岁　{(age < 18 ? "未" : "已")}成年　{gender}" : "无效身份证号码";
                    setupBirthDayFont();
                    setupQueFont();
                    if (c.Length == 18)
                    {
                        setupIdentFont();
                        if (!valid && Array.TrueForAll(c.Substring(0, 17).ToCharArray(), char.IsDigit) && c[17] != SHARED.CheckChar(c))
                        {
                            alert.Text = "校验码应为" + SHARED.CheckChar(c);
                        }
                    }
                }
                else
                {
                    Describe.Text = size;
                    if (c.Length >= 14) setupBirthDayFont();
                    if (c.Length > 18) alert.Text = "位数过多";
                }
            }
            finally
            {
                identCode.Select(Math.Min(caret, identCode.TextLength), 0);
                colouring = false;
            }
        }
    }
}
