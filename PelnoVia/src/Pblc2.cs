/*
 * Copies and replaces database tables on MySQL, SQL Server or Oracle by building SQL text and
 * sending it through the shared Pblc helper held in pb, with the dialect chosen from
 * PblcVar.ComputeType. exchangeData_Fully empties a target table with TrucateTB and refills it
 * from another table. If that fails, it drops the target and renames the other table into its
 * place. CopyStruct makes an empty table shaped like another; on SQL Server it uses the text from
 * GetCreateSql, which first installs a stored procedure when IsSQLProcedureIn finds none. Methods
 * that query store their SQL in pb.Strsql, so each such call overwrites it.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Data;

namespace PelnoVia
{
    class Pblc2
    {
        /// <summary>
        /// Each Pblc2 creates its own Pblc; every statement here runs through it, and its Strsql
        /// property is reused as a scratch buffer for SQL text.
        /// </summary>
        Pblc pb = new Pblc();
        /// <summary>
        /// 清空表
        /// </summary>
        /// <param name="tbName"></param>
        public void TrucateTB(string tbName)
        {
            // The table name is joined in unquoted, so it must be a valid identifier; TRUNCATE
            // removes all rows but keeps the table structure.
            pb.UpdateDB("TRUNCATE TABLE " + tbName, "", "");
        }

        /// <summary>
        /// 将sourceDt（目标表）中的数据完全交换为changedDt(经过某件事后改变了的表)中的数据
        /// </summary>
        /// <param name="sourceDt">要改变的表</param>
        /// <param name="changedDt">经过某件事后改变了的</param>
        public void exchangeData_Fully(string sourceDt, string changedDt, string flds = "*")
        {
            // The target is emptied before the dialect check, so on Oracle, whose branch is empty,
            // the call only leaves sourceDt empty.
            TrucateTB(sourceDt);
            // ComputeType is compared case-sensitively; any other value also ends after the
            // truncate.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                try
                {
                    // With "*" both tables need the same column count and order; a list such as
                    // "id,name" copies only those columns, and the rest take their defaults or
                    // auto-increment values.
                    if (flds.Equals("*"))
                    {
                        pb.UpdateDirectly("INSERT INTO " + sourceDt + " SELECT * FROM " + changedDt,"","");
                    }
                    else
                    {
                        pb.UpdateDirectly("INSERT INTO " + sourceDt + "(" + flds + ") SELECT " + flds + " FROM " + changedDt,"","");
                    }
                }
                catch (Exception ex)
                {
                    // If the copy throws, such as when the layouts differ, the target is dropped
                    // and changedDt is renamed to sourceDt, so changedDt no longer exists under
                    // its own name afterwards.
                    pb.DropTable(sourceDt, "", "");
                    pb.UpdateMysql("ALTER TABLE " + changedDt + " RENAME " + sourceDt, "");
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                try
                {
                    if (flds.Equals("*"))
                    {
                        pb.UpdateDirectly("INSERT INTO " + sourceDt + " SELECT * FROM " + changedDt,"","");
                    }
                    else
                    {
                        pb.UpdateDirectly("INSERT INTO " + sourceDt + "(" + flds + ") SELECT " + flds + " FROM " + changedDt,"","");
                    }
                }
                catch (Exception ex)
                {
                    // Same fallback as the MySQL branch, using SP_RENAME old,new with both names
                    // passed unquoted.
                    pb.DropTable(sourceDt, "", "");
                    pb.UpdateSql("SP_RENAME " + changedDt + "," + sourceDt, "");
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {

            }
        }

        /// <summary>
        /// 获取自动增长列之外的所有列
        /// </summary>
        /// <param name="TBName"></param>
        /// <returns></returns>
        public List<string> getFldsExceptAutoIncrement(string TBName)
        {
            // Reads each column name and its EXTRA text from information_schema for the database
            // named in pb.sDatabase; both values sit inside quoted literals, hence the escaping.
            pb.Strsql = "SELECT COLUMN_NAME,EXTRA FROM information_schema.columns WHERE TABLE_SCHEMA='" + QuoteLiteral(pb.sDatabase) + "' AND table_name = '" + QuoteLiteral(TBName) + "'";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            List<string> colNames = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 1 is EXTRA, trimmed and lower-cased before comparing: columns id (EXTRA
                // "auto_increment") and name (EXTRA "") yield ["name"]. An unknown table gives an
                // empty list.
                if (!dt.Rows[i][1].ToString().Trim().ToLower().Equals("auto_increment"))
                {
                    colNames.Add(dt.Rows[i][0].ToString());
                }
            }
            return colNames;
        }

        /// <summary>
        /// 把before表结构复制为after表
        /// </summary>
        /// <param name="beforeName"></param>
        /// <param name="afterName"></param>
        public void CopyStruct(string beforeName, string afterName)
        {
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                try
                {
                    // CREATE TABLE ... LIKE copies the column definitions and indexes; if it
                    // throws, CREATE ... AS SELECT with WHERE 1=0 creates the columns with no
                    // rows.
                    pb.UpdateDirectly("CREATE TABLE " + afterName + " LIKE " + beforeName,"","");
                }
                catch (Exception ex)
                {
                    pb.UpdateDB("CREATE TABLE " + afterName + " AS SELECT * FROM " + beforeName + " WHERE 1=0","","");
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            { 
                try
                {
                    string createSql = GetCreateSql(beforeName);
                    // GetCreateSql joins its lines with "\n" and the table body ends on a line
                    // holding only ")", so the first "\n)" ends the CREATE TABLE; cutting at
                    // tableEnd + 2 keeps that ")" and drops the index lines after it.
                    int tableEnd = createSql.IndexOf("\n)");
                    if (tableEnd >= 0)
                    {
                        createSql = createSql.Substring(0, tableEnd + 2);
                    }
                    // The script begins with "Create table " (13 characters), so the old name runs
                    // from index 13 to the first "(": for "Create table Orders(" IndexOf gives 19,
                    // Remove(13, 6) drops "Orders" and Insert puts afterName there.
                    createSql = createSql.Remove(13, createSql.IndexOf("(") - 13);
                    createSql = createSql.Insert(13, afterName);
                    pb.UpdateDirectly(createSql,"","");
                }
                catch (Exception ex)
                {
                    // If building or running the script fails, SELECT ... INTO with a false filter
                    // creates afterName with the same columns and no rows.
                    pb.UpdateDB("SELECT TOP 1 * INTO " + afterName + " FROM " + beforeName + " WHERE 1=0","","");
                }
                
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                try
                {
                    // DBMS_METADATA.GET_DDL returns the full table DDL as a single value, read
                    // below from Rows[0][0]; the name is escaped because it sits inside a literal.
                    this.pb.Strsql = "SELECT DBMS_METADATA.GET_DDL('TABLE','" + QuoteLiteral(beforeName) + "') FROM DUAL";
                    string createSql = this.pb.GetData(this.pb.Strsql, "", "").Rows[0][0].ToString();
                    // Replace changes every occurrence of beforeName in the DDL text, not only the
                    // table name.
                    createSql = createSql.Replace(beforeName, afterName);
                    this.pb.UpdateDirectly(createSql, "", "");
                }
                catch (Exception ex)
                {
                    // Same empty-copy fallback as MySQL: the columns are created and no rows are
                    // copied.
                    pb.UpdateDB("CREATE TABLE " + afterName + " AS SELECT * FROM " + beforeName + " WHERE 1=0", "", "");
                }
            }
        }

        /// <summary>
        /// 获取某个表的原创建sql
        /// </summary>
        /// <param name="TBName"></param>
        /// <returns></returns>
        public string GetCreateSql(string TBName)
        {
            // The procedure is created once in the database and reused on later calls.
            if (!IsSQLProcedureIn("GetCreateSql"))
            {//如果质存储过程不存在，则创建
                // The procedure writes lines to a temp table. First comes "Create table name(",
                // then one line per column with its type, a size for user types 1–4, precision and
                // scale for 24, IDENTITY(1,1) when status bit 0x80 is set, NULL or NOT NULL from
                // bit 0x08, and any DEFAULT text. Every column but the last ends in a comma; the
                // last is flagged LastLine = 1 and followed by ")". If the object doesn't exist,
                // it raises error 15009 and returns 1.
                pb.Strsql = "create procedure GetCreateSql @ObjName varchar(128) "
                           + "as "
                           + "declare @Script varchar(255) "
                           + "declare @ColName varchar(30) "
                           + "declare @ColID Int "
                           + "declare @UserType smallint "
                           + "declare @TypeName sysname "
                           + "declare @Length Int "
                           + "declare @Prec Int "
                           + "declare @Scale Int "
                           + "declare @Status Int "
                           + "declare @cDefault int "
                           + "declare @DefaultID Int "
                           + "declare @Const_Key varchar(255) "
                           + "declare @IndID SmallInt  "
                           + "declare @IndStatus Int "
                           + "declare @Index_Key varchar(255) "
                           + "declare @DBName varchar(30) "
                           + "declare @strPri_Key varchar (255) "

                           + "if not Exists(Select name from sysobjects where name = @ObjName) "
                           + "begin "
                           + "select @DBName = db_name() "
                           + "raiserror(15009,-1,-1,@ObjName,@DBName) "
                           + "return (1) "
                           + "end "


                           + "create table #spscript (id int IDENTITY not null,Script Varchar(255) NOT NULL,LastLine Int) "
                           + "declare Cursor_Column INSENSITIVE CURSOR for "
                           + "Select a.name,a.ColID,a.usertype,b.name,a.length,a.prec,a.scale,a.Status, a.cDefault,  "
                           + "case a.cdefault when 0 then ' ' else (select c.Text from syscomments c where a.cdefault = c.id)  end const_key from  syscolumns a, "
                           + "systypes b where object_name(a.id) = @ObjName and a.usertype = b.usertype  order by a.ColID "
                           + "set nocount on  "

                           + "Select @Script = 'Create table ' + @ObjName + '(' "

                           + "Insert into #spscript values(@Script,0) "
                           + "open Cursor_Column "
                           + "fetch next from Cursor_Column into @ColName,@ColID,@UserType,@TypeName,@Length,@Prec,@Scale, @Status,@cDefault,@Const_Key "

                           + "Select @Script = '' "
                           + " "
                           + "while (@@FETCH_STATUS <> -1) "
                           + "begin "
                           + "if (@@FETCH_STATUS <> -2) "
                           + "begin "
                           + "Select @Script = @ColName + ' ' + @TypeName "
                           + "if @UserType in (1,2,3,4) "
                           + "Select @Script = @Script + '(' + Convert(char(3), @Length) + ') ' "
                           + "else  "
                           + " if @UserType in (24) "
                           + " Select @Script = @Script + '(' + Convert(char(3),@Prec) + ',' + Convert(char(3),@Scale) + ') ' "
                           + " else  "
                           + "Select @Script = @Script + ' ' "

                           + "if ( @Status & 0x80 ) > 0  "
                           + "Select @Script = @Script + ' IDENTITY(1,1) ' "

                            + "if ( @Status & 0x08 ) > 0  "
                           + "Select @Script = @Script + ' NULL ' "
                           + "else  "
                           + "Select @Script = @Script + ' NOT NULL ' "

                           + "if @cDefault > 0 "
                           + "Select @Script = @Script + ' DEFAULT ' + @Const_Key "
                           + "end  "
                           + "fetch next from Cursor_Column into @ColName,@ColID,@UserType,@TypeName,@Length,@Prec,@Scale, @Status,@cDefault,@Const_Key "

                           + "if @@FETCH_STATUS = 0  "
                           + "begin "
                           + "Select @Script = @Script + ',' "
                           + "Insert into #spscript values(@Script,0) "
                           + "end  "
                           + "else "
                           + "begin "
                           + "Insert into #spscript values(@Script,1) "
                           + "Insert into #spscript values(')',0) "
                           + "end  "


                           + "end "

                           + "Close Cursor_Column "
                           + "Deallocate Cursor_Column "


                           + "Declare Cursor_Index INSENSITIVE CURSOR for "
                           + "Select name,IndID,status from sysindexes where object_name(id)=@ObjName "
                           + "and IndID > 0  and IndID<>255 order by IndID "

                           + "Open Cursor_Index "

                           + "Fetch Next from Cursor_Index into @ColName, @IndID, @IndStatus "
                           + "while (@@FETCH_STATUS <> -1) "
                           + "begin "
                           + "if @@FETCH_STATUS <> -2 "
                           + "begin "
                           + "declare @i Int  "
                           + "declare @thiskey varchar(50) "
                           + "declare @IndDesc varchar(68) /* string to build up index desc in */ "


                           + "Select @i = 1 "
                           + "while (@i <= 16) "
                           + "begin "
                           + "select @thiskey = index_col(@ObjName, @IndID, @i) "
                           + "if @thiskey is null  "
                           + "break "
                           + "if @i = 1  "
                           + "select @Index_Key = index_col(@ObjName, @IndID, @i) "
                           + "else  "
                           + "select @Index_Key = @Index_Key + ', ' + index_col(@ObjName, @IndID, @i) "

                           + "select @i = @i + 1 "
                           + "end "

                           + "if (@IndStatus & 0x02) > 0 "
                           + "Select @Script = 'Create unique ' "
                           + "else "
                           + "Select @Script = 'Create ' "

                           + "if @IndID = 1 "
                           + "select @Script = @Script + ' clustered ' "

                           + "if (@IndStatus & 0x800) > 0 "
                           + "select @strPri_Key = ' PRIMARY KEY (' + @Index_Key + ')' "
                           + "else "
                           + "select @strPri_Key = '' "
                                           
                           + "if @IndID > 1 "
                           + "select @Script = @Script + ' nonclustered ' "

                           + "Select @Script = @Script + ' index ' + @ColName + ' ON '+ @ObjName + '(' + @Index_Key + ')' "

                           + "Select @IndDesc = ''  "
                           + "if @IndStatus & 0x01 = 0x01  "
                           + "Select @IndDesc = @IndDesc + ' IGNORE_DUP_KEY' + ',' "
                           + "if @IndStatus & 0x40 = 0x40 "
                           + "Select @IndDesc = @IndDesc + ' ALLOW_DUP_ROW' + ',' "

                           + "if @IndDesc <> '' "
                           + "begin "
                           + "Select @IndDesc = SubString( @IndDesc, 1, DataLength(@IndDesc) - 1 ) "
                           + "Select @Script = @Script + ' WITH ' + @IndDesc "
                           + "end  "
                           + "end  "

                           + "if (@strPri_Key = '') "
                           + "Insert into #spscript values(@Script,0) "
                           + " "
                           + "else  "
                           + "update #spscript set Script = Script + @strPri_Key where LastLine = 1 "
                           + "Fetch Next from Cursor_Index into @ColName, @IndID, @IndStatus "
                           + "end "

                           + "Close Cursor_Index "
                           + "Deallocate Cursor_Index "
                           + "Select Script from #spscript "
                           + "set nocount off "
                           + "return (0)  ";
                // Inside the procedure, each index's key columns (up to 16) come from index_col. A
                // primary-key index (status bit 0x800) is added as PRIMARY KEY (...) to the
                // LastLine column line. Every other index becomes its own Create [unique]
                // [clustered|nonclustered] index line, with any WITH options.
                pb.UpdateSql(pb.Strsql);
            }
            // Runs the procedure for the escaped table name; each result row holds one line of
            // script in column 0.
            pb.Strsql = "EXEC GetCreateSql '" + QuoteLiteral(TBName) + "'";
            DataTable dt = pb.SqlDBToTB(pb.Strsql);

            string createstr = "";
            // Rows "Create table T(", "id int NOT NULL", ")" become "Create table T(\nid int NOT
            // NULL\n)" once the trailing newline is removed below; no rows gives "".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                createstr += dt.Rows[i][0].ToString() + "\n";
            }
            if (createstr.EndsWith("\n"))
            {
                createstr = createstr.Substring(0, createstr.Length - 1);
            }

            return createstr;

        }

        public bool IsSQLProcedureIn(string procedureName, string Cnnstr = "")
        {
            // Looks in dbo.sysobjects for an object of that name in the dbo schema that
            // OBJECTPROPERTY marks as a procedure; Cnnstr is passed to pb.SqlDBToTB as given.
            pb.Strsql = "select * from dbo.sysobjects where id = object_id(N'[dbo].[" + QuoteLiteral(procedureName) + "]') and OBJECTPROPERTY(id, N'IsProcedure') = 1";
            // Any matching row counts as the procedure existing.
            if (pb.SqlDBToTB(pb.Strsql, Cnnstr).Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal: it's becomes
            // it''s, and null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
