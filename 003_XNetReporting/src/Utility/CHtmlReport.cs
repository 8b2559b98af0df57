/*
 * Builds an HTML report in memory as one string and writes it to disk. Callers append in document
 * order: InitializeHtmlDoc for the head and stylesheet, then titles, paragraphs, line breaks and
 * tables, then EndHtmlDoc, and finally SaveHtmlFile. Every method that takes caller text
 * HTML-encodes it before appending, while the surrounding markup is literal. Table cells can be
 * styled per AlertState, which selects one of the CSS classes defined in the stylesheet. No call
 * checks the order of the others; the string simply holds whatever was appended, in sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using ZenroLin.Host;

namespace XNetReporting.Utility
{
    class CHtmlReport
    {
        /// <summary>
        /// Starts as null; string concatenation treats null as empty, so the first append works
        /// without any prior assignment.
        /// </summary>
        private string Content;

        public CHtmlReport()
        {}

        /// <summary>
        /// Must be called once before any content, since everything else is appended after it. The
        /// classes headtable, title, alert and warning defined here are the ones OpenTable and
        /// AddContent emit, so renaming one means changing both places.
        /// </summary>
        public void InitializeHtmlDoc()
        {
            Content += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n";
            Content += "<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n";
            Content += "<head>\r\n";
            Content += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>\r\n";
            Content += "<style type=\"text/css\">\r\n";
            Content += "body{\r\n";
            Content += "	font-family: Arial, Helvetica, sans-serif;\r\n";
            Content += "	color: #4a4e57;\r\n";
            Content += "	background-color: #e9e9e9;\r\n";
            Content += "	border:5px solid #003768;\r\n";
            Content += "}\r\n";
	
            Content += "p{\r\n";
            Content += "	font-size:12px;\r\n";
            Content += "	font-weight:bold;\r\n";
            Content += "	padding:0px 0px 0px 10px;\r\n";
            Content += "	margin:5px 0 0 0;\r\n";
            Content += "	}\r\n";
	
            Content += "h1{\r\n";
            Content += "	background:#003768;\r\n";
            Content += "	color: #FFFFFF;\r\n";
            Content += "	font-size:20px;\r\n";
            Content += "	margin:-10px -5px 0px -5px;\r\n";
            Content += "	padding:10px 0px 10px 15px;\r\n";
            Content += "	}\r\n";
	
            Content += "h2{	\r\n";
            Content += "	color: #4a4e57;\r\n";
            Content += "	font-size:16px;\r\n";
            Content += "	margin:10px 0px 5px 10px;\r\n";
            Content += "	}\r\n";
	
            Content += "table {\r\n";
            Content += "	border-collapse: collapse;\r\n";
            Content += "	border: 1px solid #4a4e57;\r\n";
            Content += "	font-size: 12px;\r\n";
            Content += "	background-color:#FFFFFF;\r\n";
            Content += "	margin: 0px 10px 25px 10px;\r\n";
            Content += "	}\r\n";

            Content += "td{\r\n";
            Content += "	padding : 3px 15px 3px 10px;	\r\n";
            Content += "	}\r\n";
	
            Content += ".headtable {\r\n";
            Content += "	border: 1px solid #4a4e57;\r\n";
            Content += "	line-height: 25px;\r\n";
            Content += "	font-size: 10pt;\r\n";
            Content += "	color: #FFFFFF;\r\n";
            Content += "	background-color: #82c341;\r\n";
            Content += "	text-align: left;\r\n";
            Content += "	font-weight: bold;\r\n";
            Content += "	}\r\n";

            Content += ".title{\r\n";
            Content += "	color: #4a4e57;\r\n";
            Content += "	font-weight:bold;\r\n";
            Content += "	}	\r\n";

            Content += ".alert {\r\n";
            Content += "	color: red;\r\n";
            Content += "	font-weight: bold;\r\n";
            Content += "	}	\r\n";
    		
            Content += ".warning {\r\n";
            Content += "	color: #F5821F;\r\n";
            Content += "	font-weight: bold;\r\n";
            Content += "	}\r\n";
	
            Content += "</style>\r\n";
            Content += "</head>\r\n";
            Content += "<body>\r\n";
        }

        /// <summary>
        /// Must come after all content, because any later append would land after the closing html
        /// tag.
        /// </summary>
        public void EndHtmlDoc()
        {
            Content += "</body></html>\r\n";
        }

        /// <summary>
        /// Encoding makes markup characters show as text, so "A&lt;B" is stored as "A&amp;lt;B"
        /// rather than opening a tag.
        /// </summary>
        public void InsertH1Title(string _text_s)
        {
            Content = Content + "<h1>" + WebUtility.HtmlEncode(_text_s) + "</h1>\r\n";
        }

        public void InsertH2Title(string _text_s)
        {
            Content = Content + "<h2>" + WebUtility.HtmlEncode(_text_s) + "</h2>\r\n";
        }

        public void InsertParagraph(string _text_s)
        {
            Content = Content + "<p>" + WebUtility.HtmlEncode(_text_s) + "</p>\r\n";
        }

        /// <summary>
        /// Appends a bare line break outside any paragraph.
        /// </summary>
        public void NewLine()
        {Content += "<br />\r\n";}
        
        /// <summary>
        /// Returns true once the whole string is written; any exception, such as a missing
        /// directory or denied access, is swallowed and reported as false. File.WriteAllText
        /// replaces an existing file and writes UTF-8, matching the charset declared in the head.
        /// </summary>
        public bool SaveHtmlFile(string nomFichier)
        {
            try
            {
                File.WriteAllText(nomFichier, Content);
            }
            catch
            {
                return false; }
            return true;
        }

        /// <summary>
        /// Opens a table and writes one header row, one cell per entry in name; rows from
        /// AddContent follow, and CloseTable must end it.
        /// </summary>
        public void OpenTable(string[] name)
        {
            Content += "<table>\r\n";
            Content += "<tr class=\"headtable\">\r\n";
            foreach (string c in name)
            { Content = Content + "<td>" + WebUtility.HtmlEncode(c) + "</td>\r\n"; }
            Content += "</tr>\r\n";
        }

        public void CloseTable()
        { Content += "</table>\r\n"; }
            
        /// <summary>
        /// Passes null colours, so every cell in the row takes the default, unstyled branch.
        /// </summary>
        public void AddContent(string[] name)
        {  AddContent(name, null);  }
            

        /// <summary>
        /// Couleur is read by cell position, so when given it needs at least as many entries as
        /// name: with three names and two states, the third cell throws
        /// ArgumentOutOfRangeException, leaving the row open.
        /// </summary>
        public void AddContent(string[] name, List<AlertState> Couleur)
        {
            Content += "<tr>\r\n";
            for (int i = 0; i < name.Length; i++)
            {
                AlertState c;
                if (Couleur == null) c = AlertState.Unknown; else c = Couleur[i];

                // OK maps to the title class, NotOK to alert and Warning to warning; Unknown
                // and any other state fall to a plain cell with no class.
                switch (c)
                {
                    case AlertState.OK:
                        Content = Content + "<td class=\"title\">" + WebUtility.HtmlEncode(name[i]) + "</td>\r\n";
                        break;
                    case AlertState.NotOK:
                        Content = Content + "<td class=\"alert\">" + WebUtility.HtmlEncode(name[i]) + "</td>\r\n";
                        break;
                    case AlertState.Warning:
                        Content = Content + "<td class=\"warning\">" + WebUtility.HtmlEncode(name[i]) + "</td>\r\n";
                        break;
                    default:
                        Content = Content + "<td>" + WebUtility.HtmlEncode(name[i]) + "</td>\r\n";
                        break;
                }
            }
            Content += "</tr>\r\n";
        }
    }
}
