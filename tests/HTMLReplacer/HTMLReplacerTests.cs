/*
 * Tests HTMLReplacer.GetPageHTML by rendering a template through a project loaded from XML and
 * comparing the exact output string. Each test writes a template, then describes its components as
 * XML whose start and end attributes are character offsets into that template, taken with At. Page
 * wraps those components in an application document and loads it with TestProject.Load, together
 * with the template, an options file and any extra pages such as an included page or a master
 * page. Data-bound components read the Pg connection from TestProject.Connections or a MySQL
 * native connection declared in the test. Their expected output follows the rows in the test
 * databases' customers and orders tables.
 */
using System;
using System.Linq;
using HTMLReplacerNamespace;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>GetPageHTML as the host calls it, on page "p" (p.html) of a host stand-in project.</summary>
    public class HTMLReplacerTests
    {
        /// <summary>start/end attributes of the text from the first "begin" to the end of the "end" after it.</summary>
        static string At(string template, string begin, string end)
        {
            // The begin text must occur in the template: if it does not, start is -1 and IndexOf
            // with that start throws. Example: for template "ab{x}cd" with begin "{x}" and end
            // "}", start is 2 and "}" is found at 4, so end is 5 (one past the closing text).
            int start = template.IndexOf(begin);
            // The leading and trailing spaces let the result go straight between other attributes
            // of a component element.
            return " start=\"" + start + "\" end=\"" + (template.IndexOf(end, start) + end.Length) + "\" ";
        }

        /// <summary>
        /// Page "p" spans the whole template, from 0 to its length. otherPages are placed beside it
        /// inside project, and pageAttributes go into its element, as masterPage does. files holds
        /// name and content pairs, added after p.html and options.txt.
        /// </summary>
        static string Page(HTMLReplacer replacer, string template, string components, string otherPages = "", string pageAttributes = "", params string[] files)
        {
            // The IDE's options name the components folder holding Translations\IDE: here the test's own folder.
            var project = TestProject.Load("<application options=\"options.txt\"><project path=\"t.ccs\">" + TestProject.Connections
                + "<page name=\"p\" path=\"p.html\" start=\"0\" end=\"" + template.Length + "\"" + pageAttributes + ">" + components + "</page>" + otherPages
                + "</project></application>", new[] { "p.html", template, "options.txt", "Paths\tComponents\t" + AppDomain.CurrentDomain.BaseDirectory }.Concat(files).ToArray());
            // Only page "p" is rendered, and other pages reach the output only through the
            // components that use them.
            return replacer.GetPageHTML(project.Page("p"));
        }

        [Fact]
        public void StaticComponentsGiveTheirHtml()
        {
            string t = "<html><body><!-- BEGIN Panel Panel1 --><p>{Label1}</p><!-- END Panel Panel1 -->"
                + "<!-- BEGIN Menu Menu1 --><ul><!-- BEGIN Item --><li><a href=\"{Link1_Src}\">{Link1}</a></li><!-- END Item --></ul><!-- END Menu Menu1 -->"
                + "{Header}<input name=\"{TextBox1_Name}\" value=\"{TextBox1}\"></body></html>";
            string header = "<b>{Title}</b>";
            // Label offsets cover just the {name} placeholder, the Link covers the whole anchor
            // from "<a " to "</a>", and the TextBox covers the whole input tag.
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Panel\" name=\"Panel1\"" + At(t, "<!-- BEGIN Panel", "END Panel Panel1 -->") + "><component type=\"Label\" name=\"Label1\" defaultValue=\"Hello\"" + At(t, "{Label1}", "}") + "/></component>"
                + "<component type=\"Menu\" name=\"Menu1\" menuSourceType=\"Static\"" + At(t, "<!-- BEGIN Menu", "END Menu Menu1 -->") + "><component type=\"Link\" name=\"Link1\"" + At(t, "<a ", "</a>") + "/>"
                + "<menuItem name=\"m1\" caption=\"Home\" url=\"home.html\"/></component>"
                + "<component type=\"IncludePage\" name=\"Header\" page=\"header.html\"" + At(t, "{Header}", "}") + "/>"
                + "<component type=\"TextBox\" name=\"TextBox1\" defaultValue=\"abc\"" + At(t, "<input", ">") + "/>",
                "<page name=\"header\" path=\"header.html\" start=\"0\" end=\"" + header.Length + "\"><component type=\"Label\" name=\"Title\" defaultValue=\"Head\"" + At(header, "{", "}") + "/></page>",
                "", "header.html", header);

            // The Panel and the Menu are each wrapped in a div with their name as id, and the
            // static menu item is rendered with class active. The \n and \r\n breaks are part of
            // the menu output and must match exactly, while the included header page is rendered
            // in place of {Header}.
            Assert.Equal("<html><body><div id=\"Panel1\"><p>Hello</p></div><div id=\"Menu1\">\n<ul>\r\n <li><a class=\"active\"  href=\"home.html\">Home</a></li> \r\n</ul>\n</div>"
                + "<b>Head</b><input name=\"TextBox1\" value=\"abc\"></body></html>", html);
        }

        [Fact]
        public void StaticMenuWithoutItemsKeepsItsMarkup()
        {
            string t = "<!-- BEGIN Menu Menu1 --><ul><!-- BEGIN Item --><li><a href=\"{Link1_Src}\">{Link1}</a></li><!-- END Item --></ul><!-- END Menu Menu1 -->";
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Menu\" name=\"Menu1\" menuSourceType=\"Static\"" + At(t, "<!-- BEGIN Menu", "END Menu Menu1 -->") + "><component type=\"Link\" name=\"Link1\"" + At(t, "<a ", "</a>") + "/></component>");

            // With no menuItem elements, the Item block yields nothing, while the ul and the div
            // around the menu are kept.
            Assert.Equal("<div id=\"Menu1\">\n<ul></ul>\n</div>", html);
        }

        [Fact]
        public void GridAndRecordShowRowsOfThePgDatabase()
        {
            string t = "<!-- BEGIN Grid g --><table><!-- BEGIN Row --><tr><td>{name}</td></tr><!-- END Row --></table><!-- END Grid g -->"
                + "<!-- BEGIN Record r --><input value=\"{email}\"><!-- END Record r -->";
            // The Grid repeats its Row block once per row of the query. The Record fills its label
            // from the single row it selects.
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Grid\" name=\"g\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT name FROM customers ORDER BY customer_id\"" + At(t, "<!-- BEGIN Grid", "END Grid g -->")
                + "><component type=\"Label\" name=\"name\" fieldSource=\"name\"" + At(t, "{name}", "}") + "/></component>"
                + "<component type=\"Record\" name=\"r\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT email FROM customers WHERE customer_id = 1\"" + At(t, "<!-- BEGIN Record", "END Record r -->")
                + "><component type=\"Label\" name=\"email\" fieldSource=\"email\"" + At(t, "{email}", "}") + "/></component>");

            // The Grid and Record comment markers are dropped, but the Row markers stay around the
            // repeated rows.
            Assert.Equal("<table><!-- BEGIN Row --><tr><td>Alice</td></tr><tr><td>Bob</td></tr><tr><td>Carol</td></tr><!-- END Row --></table><input value=\"alice@example.org\">", html);
        }

        [Fact]
        public void MasterPagePanelRowStylesEmptyGridAndCheckBoxDefaultAreFilled()
        {
            string t = "<!-- BEGIN Panel Body --><!-- BEGIN Grid g --><!-- BEGIN Row --><tr {g:rowStyle}><td>{name}</td></tr><!-- END Row --><!-- END Grid g -->"
                + "<!-- BEGIN Grid e --><!-- BEGIN Row --><td>{email}</td><!-- END Row -->{e_TotalRecords}<!-- END Grid e --><input type=\"checkbox\" {c}><!-- END Panel Body -->";
            string mp = "<body>{Content}<!-- BEGIN Panel Footer --><p>{Copy}</p><!-- END Panel Footer --></body>";
            // The Body panel names Content as its contentPlaceholder, so its output replaces
            // {Content} in mp.html, and the master page's Footer panel is rendered around it. &lt;
            // escapes the < inside the XML attribute.
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Panel\" name=\"Body\" contentPlaceholder=\"Content\"" + At(t, "<!-- BEGIN Panel", "END Panel Body -->") + ">"
                + "<component type=\"Grid\" name=\"g\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT name FROM customers WHERE customer_id &lt; 3 ORDER BY customer_id\" wizardAltRecordType=\"style\"" + At(t, "<!-- BEGIN Grid g", "END Grid g -->")
                + "><component type=\"Label\" name=\"name\" fieldSource=\"name\"" + At(t, "{name}", "}") + "/>"
                + "<serverEvent name=\"BeforeShowRow\"><action Name=\"Set Row Style\" name=\"rowStyle\" styles=\"odd;even\"/></serverEvent></component>"
                + "<component type=\"Grid\" name=\"e\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT email FROM customers WHERE customer_id = 0\"" + At(t, "<!-- BEGIN Grid e", "END Grid e -->")
                + "><component type=\"Label\" name=\"email\" fieldSource=\"email\"" + At(t, "{email}", "}") + "/></component>"
                + "<component type=\"CheckBox\" name=\"c\" dataType=\"Boolean\" defaultValue=\"1\"" + At(t, "<input", ">") + "/></component>",
                "<page name=\"mp\" path=\"mp.html\" start=\"0\" end=\"" + mp.Length + "\"><component type=\"ContentPlaceholder\" name=\"Content\"" + At(mp, "{Content}", "}") + "/>"
                + "<component type=\"Panel\" name=\"Footer\"" + At(mp, "<!-- BEGIN", "END Panel Footer -->") + "><component type=\"Label\" name=\"Copy\" defaultValue=\"(c) Us\"" + At(mp, "{Copy}", "}") + "/></component></page>",
                " masterPage=\"mp.html\"", "mp.html", mp);

            // The Set Row Style action cycles "odd;even" through {g:rowStyle} on each row. Grid e
            // selects no rows, so it leaves an empty Row block and a total of 0. The Boolean
            // CheckBox with default 1 adds checked="True".
            Assert.Equal("<body><!-- BEGIN Row --><tr class=\"odd\"><td>Alice</td></tr><tr class=\"even\"><td>Bob</td></tr><!-- END Row --><!-- BEGIN Row --><!-- END Row -->0"
                + "<input type=\"checkbox\"  checked=\"True\" ><div id=\"Footer\"><p>(c) Us</p></div></body>", html);
        }

        [Fact]
        public void GridAndGalleryFillAnOddPageOfAltRowsAndTakePageSizeZero()
        {
            // g and y: alternate rows on a page of 3; z and x: page size 0. y and x are galleries.
            Func<string, string> alt = g => "<!-- BEGIN Grid " + g + " --><!-- BEGIN Row --><tr><td>{" + g + "}</td></tr><!-- END Row --><!-- BEGIN AltRow --><tr class=\"alt\"><td>{Alt_" + g + "}</td></tr><!-- END AltRow --><!-- END Grid " + g + " -->";
            Func<string, string> one = g => "<!-- BEGIN Grid " + g + " --><!-- BEGIN Row --><td>{" + g + "}</td><!-- END Row --><!-- END Grid " + g + " -->";
            // All four grids share one template, so each placeholder and block name must be unique
            // in t for At to find the right text. The alternate labels therefore carry the Alt_
            // prefix.
            string t = alt("g") + alt("y") + one("z") + one("x");
            Func<string, string> label = name => "<component type=\"Label\" name=\"" + name + "\" fieldSource=\"name\"" + At(t, "{" + name + "}", "}") + "/>";
            Func<string, string, string, string> grid = (g, more, labels) => "<component type=\"Grid\" name=\"" + g + "\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT name FROM customers ORDER BY customer_id\" "
                + more + At(t, "<!-- BEGIN Grid " + g, "END Grid " + g + " -->") + ">" + labels + "</component>";
            // Grids g and y show a page of 3 with alternate row controls. The same settings with
            // wizardGridType Gallery make y a gallery.
            string alternate = "defaultPageSize=\"3\" wizardAltRecordType=\"controls\" wizardAltRecord=\"true\"", gallery = " wizardGridType=\"Gallery\"";
            string html = Page(new HTMLReplacer(), t, grid("g", alternate, label("g") + label("Alt_g")) + grid("y", alternate + gallery, label("y") + label("Alt_y"))
                + grid("z", "defaultPageSize=\"0\"", label("z")) + grid("x", "defaultPageSize=\"0\"" + gallery, label("x")));

            string rows = "<!-- BEGIN Row --><tr><td>Alice</td></tr><tr class=\"alt\"><td>Bob</td></tr><tr><td>Carol</td></tr>";
            // Three rows on a page of 3 give row, alternate row, row, and the grid and the gallery
            // give the same output. Page size 0 leaves z and x with empty Row blocks.
            Assert.Equal(rows + rows + "<!-- BEGIN Row --><!-- END Row --><!-- BEGIN Row --><!-- END Row -->", html);
        }

        [Fact]
        public void GridFormatsZeroAndNegativeValuesWithALoneSubFormat()
        {
            string t = "<!-- BEGIN Grid g --><!-- BEGIN Row --><td>{d}</td><!-- END Row --><!-- END Grid g -->";
            // Subtracting 25.5 from each order amount gives a zero, a negative and a positive
            // value for the single-section format "0.00".
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Grid\" name=\"g\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT amount - 25.5 AS d FROM orders ORDER BY order_id\"" + At(t, "<!-- BEGIN Grid", "END Grid g -->")
                + "><component type=\"Label\" name=\"d\" fieldSource=\"d\" dataType=\"Float\" format=\"0.00\"" + At(t, "{d}", "}") + "/></component>");

            // The amounts 25.50, 4.50 and 100.00 become 0.00, -21.00 and 74.50, so the lone format
            // also covers zero and negative values.
            Assert.Equal("<!-- BEGIN Row --><td>0.00</td><td>-21.00</td><td>74.50</td><!-- END Row -->", html);
        }

        [Fact]
        public void CalendarShowsTheMonthsOfTheCurrentYear()
        {
            string t = "<!-- BEGIN Month -->{y}<!-- END Month -->";
            // The label shows the calendar's CurrentProcessingDate formatted as yyyy, so the
            // expected text is built from DateTime.Now.
            string html = Page(new HTMLReplacer(), t, "<component type=\"Calendar\" name=\"c\" months=\"1\"" + At(t, "<!-- BEGIN", "END Month -->")
                + "><component type=\"Label\" name=\"y\" fieldSourceType=\"CalendarSpecialValue\" fieldSource=\"CurrentProcessingDate\" format=\"yyyy\"" + At(t, "{y}", "}") + "/></component>");

            Assert.Equal("<!-- BEGIN Month -->" + DateTime.Now.Year + "<!-- END Month -->", html);
        }

        // A quarter's rows hold monthsInRow months each, counted from its first month. Widths 2
        // and 3 between them show this in every quarter of the year.
        [Fact]
        public void CalendarQuarterRowsHoldMonthsInRowMonths()
        {
            // br is the row break the calendar puts between rows of months.
            string t = "<!-- BEGIN Month -->m<!-- END Month -->", br = "</tr><tr  valign=\"top\">";
            Func<int, string> quarter = width => Page(new HTMLReplacer(), t, "<component type=\"Calendar\" name=\"c\" months=\"Quarter\" monthsInRow=\"" + width + "\"" + At(t, "<!-- BEGIN", "END Month -->") + "/>");

            // A quarter has 3 months. Width 2 gives 2 months, a break and 1 month, while width 3
            // fits all 3 months in one row with no break.
            Assert.Equal(t + t + br + t, quarter(2));
            Assert.Equal(t + t + t, quarter(3));
        }

        // A week template may leave out the EmptyDay block: days outside the month then get no
        // cell. A month template may leave out the WeekDays block of day names.
        [Fact]
        public void CalendarWeeksWithoutOptionalBlocksShowTheDays()
        {
            // The expected day count is DaysInMonth of the current month, so the check holds
            // whatever month the test runs in.
            Func<string, string> month = t => Page(new HTMLReplacer(), t, "<component type=\"Calendar\" name=\"c\" months=\"1\"" + At(t, "<!-- BEGIN", "END Month -->") + "/>");
            string days = new string('d', DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            // With a WeekDays block, its text appears seven times, once per weekday, before the
            // days.
            Assert.Equal("<!-- BEGIN Month -->wwwwwww" + days + "<!-- END Month -->",
                month("<!-- BEGIN Month --><!-- BEGIN WeekDays -->w<!-- END WeekDays --><!-- BEGIN Week --><!-- BEGIN Day -->d<!-- END Day --><!-- END Week --><!-- END Month -->"));
            Assert.Equal("<!-- BEGIN Month -->" + days + "<!-- END Month -->",
                month("<!-- BEGIN Month --><!-- BEGIN Week --><!-- BEGIN Day -->d<!-- END Day --><!-- END Week --><!-- END Month -->"));
        }

        [Fact]
        public void WrongConnectionOrSqlGivesWarningAndError()
        {
            string t = "<!-- BEGIN Grid g --><table><!-- BEGIN Row --><tr><td>{name}</td></tr><!-- END Row --></table><!-- END Grid g -->"
                + "<!-- BEGIN Record r --><input value=\"{email}\"><!-- END Record r -->";
            var replacer = new HTMLReplacer();
            // Grid g names a connection that does not exist, and Record r selects a column that
            // does not exist. The same replacer is kept so both messages can be read after
            // rendering.
            string html = Page(replacer, t,
                "<component type=\"Grid\" name=\"g\" connection=\"Nope\" sourceType=\"SQL\" dataSource=\"SELECT name FROM customers\"" + At(t, "<!-- BEGIN Grid", "END Grid g -->") + "/>"
                + "<component type=\"Record\" name=\"r\" connection=\"Pg\" sourceType=\"SQL\" dataSource=\"SELECT no_such_column FROM customers\"" + At(t, "<!-- BEGIN Record", "END Record r -->") + "/>");

            // Both components leave their placeholders unfilled, and the markers inside them stay
            // as in the template.
            Assert.Equal("<table><!-- BEGIN Row --><tr><td>{name}</td></tr><!-- END Row --></table><input value=\"{email}\">", html);
            Assert.Equal("Unable to open connection 'Nope'.", replacer.GetWarningMessage());
            Assert.StartsWith("Unable to receive data from connection 'Pg': ", replacer.GetErrorMessage());
        }

        [Fact]
        public void ReportShowsGroupedRowsWithSumsOverMySqlNative()
        {
            string t = "<!-- BEGIN Report r --><table><!-- BEGIN Section c_Header --><tr><td>{id}</td><td></td></tr><!-- END Section c_Header -->"
                + "<!-- BEGIN Section Detail --><tr><td></td><td>{amount}</td></tr><!-- END Section Detail -->"
                + "<!-- BEGIN Section c_Footer --><tr><td></td><td>{s}</td></tr><!-- END Section c_Footer -->"
                + "<!-- BEGIN Section Report_Footer --><tr><td>{n}</td><td>{t}</td></tr><!-- END Section Report_Footer --></table><!-- END Report r -->";
            Func<string, string, string> section = (name, labels) => "<component type=\"Section\" name=\"" + name + "\"" + At(t, "<!-- BEGIN Section " + name, "END Section " + name + " -->") + ">" + labels + "</component>";
            Func<string, string, string> label = (name, more) => "<component type=\"ReportLabel\" name=\"" + name + "\" fieldSourceType=\"DBColumn\" " + more + At(t, "{" + name + "}", "}") + "/>";
            string amount = "fieldSource=\"amount\" fieldTableSource=\"orders\" ";
            // The report groups orders by customer_id in order_id order, and the My connection is
            // declared inline as mysql_native with the TestDb login.
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Report\" name=\"r\" connection=\"My\" dataSource=\"orders\" orderBy=\"order_id\" pageSizeLimit=\"100\" linesPerWebPage=\"40\"" + At(t, "<!-- BEGIN Report", "END Report r -->") + ">"
                + "<reportGroup name=\"c\" sqlField=\"customer_id\"/>" + section("c_Header", label("id", "fieldSource=\"customer_id\"")) + section("Detail", label("amount", amount))
                + section("c_Footer", label("s", amount + "function=\"Sum\" resetAt=\"c\"")) + section("Report_Footer", label("n", "fieldSource=\"customer_id\" function=\"Count\" resetAt=\"Report\"") + label("t", amount + "function=\"Sum\" resetAt=\"Report\"")) + "</component>",
                "<connection name=\"My\" connectionType=\"mysql_native\" connectionString=\"127.0.0.1;Port=3306;Database=" + TestDb.Database + "\" login=\"" + TestDb.User + "\" password=\"" + TestDb.Password + "\"/>");

            // Customer 1's orders 25.50 and 4.50 give a group sum of 30, and customer 2's single
            // order gives 100. The report footer counts 3 rows and sums 130. Detail amounts keep
            // two decimals, while the sums do not.
            Assert.Equal("<!-- BEGIN Report r --><table><!-- BEGIN Section c_Header --><tr><td>1</td><td></td></tr><!-- END Section c_Header -->"
                + "<!-- BEGIN Section Detail --><tr><td></td><td>25.50</td></tr><!-- END Section Detail --><!-- BEGIN Section Detail --><tr><td></td><td>4.50</td></tr><!-- END Section Detail -->"
                + "<!-- BEGIN Section c_Footer --><tr><td></td><td>30</td></tr><!-- END Section c_Footer --><!-- BEGIN Section c_Header --><tr><td>2</td><td></td></tr><!-- END Section c_Header -->"
                + "<!-- BEGIN Section Detail --><tr><td></td><td>100.00</td></tr><!-- END Section Detail --><!-- BEGIN Section c_Footer --><tr><td></td><td>100</td></tr><!-- END Section c_Footer -->"
                + "<!-- BEGIN Section Report_Footer --><tr><td>3</td><td>130</td></tr><!-- END Section Report_Footer --></table><!-- END Report r -->", html);
        }

        [Fact]
        public void ReportWithNestedGroupsClosesBothGroupsAndTakesPercentOfTheReportTotal()
        {
            string t = "<!-- BEGIN Report r --><table><!-- BEGIN Section c_Header --><tr><td>{id}</td><td></td><td></td></tr><!-- END Section c_Header -->"
                + "<!-- BEGIN Section o_Header --><tr><td></td><td>{oid}</td><td></td></tr><!-- END Section o_Header -->"
                + "<!-- BEGIN Section Detail --><tr><td></td><td></td><td>{amount}</td></tr><!-- END Section Detail -->"
                + "<!-- BEGIN Section o_Footer --><tr><td></td><td></td><td>{os}</td></tr><!-- END Section o_Footer -->"
                + "<!-- BEGIN Section c_Footer --><tr><td></td><td></td><td>{cs} {cp}</td></tr><!-- END Section c_Footer -->"
                + "<!-- BEGIN Section Report_Footer --><tr><td>{n}</td><td></td><td>{t}</td></tr><!-- END Section Report_Footer --></table><!-- END Report r -->";
            Func<string, string, string> section = (name, labels) => "<component type=\"Section\" name=\"" + name + "\"" + At(t, "<!-- BEGIN Section " + name, "END Section " + name + " -->") + ">" + labels + "</component>";
            Func<string, string, string> label = (name, more) => "<component type=\"ReportLabel\" name=\"" + name + "\" fieldSourceType=\"DBColumn\" " + more + At(t, "{" + name + "}", "}") + "/>";
            string amount = "fieldSource=\"amount\" fieldTableSource=\"orders\" ";
            // Group c by orders.customer_id encloses group o by order_id, and cp is c's sum as a
            // percent of the report total.
            string html = Page(new HTMLReplacer(), t,
                "<component type=\"Report\" name=\"r\" connection=\"My\" dataSource=\"orders\" pageSizeLimit=\"100\" linesPerWebPage=\"40\"" + At(t, "<!-- BEGIN Report", "END Report r -->") + ">"
                + "<reportGroup name=\"c\" sqlField=\"orders.customer_id\"/><reportGroup name=\"o\" sqlField=\"order_id\"/>"
                + section("c_Header", label("id", "fieldSource=\"customer_id\"")) + section("o_Header", label("oid", "fieldSource=\"order_id\"")) + section("Detail", label("amount", amount))
                + section("o_Footer", label("os", amount + "function=\"Sum\" resetAt=\"o\"")) + section("c_Footer", label("cs", amount + "function=\"Sum\" resetAt=\"c\"") + label("cp", amount + "function=\"Sum\" resetAt=\"c\" percentOf=\"Report\""))
                + section("Report_Footer", label("n", "fieldSource=\"customer_id\" function=\"Count\" resetAt=\"Report\"") + label("t", amount + "function=\"Sum\" resetAt=\"Report\"")) + "</component>",
                "<connection name=\"My\" connectionType=\"mysql_native\" connectionString=\"127.0.0.1;Port=3306;Database=" + TestDb.Database + "\" login=\"" + TestDb.User + "\" password=\"" + TestDb.Password + "\"/>");

            // line builds one rendered section: its begin and end markers around a table row of
            // the given cells.
            Func<string, string, string> line = (name, cells) => "<!-- BEGIN Section " + name + " --><tr>" + cells + "</tr><!-- END Section " + name + " -->";
            // Each order is its own o group, so each o footer repeats its one amount, and o closes
            // before c. The percents are 30/130*100 = 23.0769230769231 and 100/130*100 =
            // 76.9230769230769.
            Assert.Equal("<!-- BEGIN Report r --><table>" + line("c_Header", "<td>1</td><td></td><td></td>") + line("o_Header", "<td></td><td>10</td><td></td>") + line("Detail", "<td></td><td></td><td>25.50</td>")
                + line("o_Footer", "<td></td><td></td><td>25.5</td>") + line("o_Header", "<td></td><td>11</td><td></td>") + line("Detail", "<td></td><td></td><td>4.50</td>")
                + line("o_Footer", "<td></td><td></td><td>4.5</td>") + line("c_Footer", "<td></td><td></td><td>30 23.0769230769231</td>")
                + line("c_Header", "<td>2</td><td></td><td></td>") + line("o_Header", "<td></td><td>12</td><td></td>") + line("Detail", "<td></td><td></td><td>100.00</td>")
                + line("o_Footer", "<td></td><td></td><td>100</td>") + line("c_Footer", "<td></td><td></td><td>100 76.9230769230769</td>")
                + line("Report_Footer", "<td>3</td><td></td><td>130</td>") + "</table><!-- END Report r -->", html);
        }
    }
}
