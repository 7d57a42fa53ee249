using HTMLReplacerNamespace;
using Xunit;

namespace BackEnd.Tests
{
    public class PageReplacerTests
    {
        [Fact]
        public void ThePagePreviewShowsTheGridRowsFromTheDatabase()
        {
            string template = "<body><!-- BEGIN Grid c --><table><!-- BEGIN Row --><tr><td>{name}</td></tr><!-- END Row --></table><!-- END Grid c --></body>";
            Host.HostProject project = TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections
                + "<page name=\"p\" path=\"p.html\" start=\"0\" end=\"" + template.Length + "\">"
                + "<component type=\"Grid\" name=\"c\" start=\"6\" end=\"" + (template.Length - 7) + "\" connection=\"Maria\" sourceType=\"SQL\" dataSource=\"SELECT name FROM customers ORDER BY customer_id\">"
                + "<component type=\"Label\" name=\"name\" start=\"" + template.IndexOf("{name}") + "\" end=\"" + (template.IndexOf("{name}") + 6) + "\" fieldSource=\"name\"/>"
                + "</component></page></project></application>", "p.html", template);

            string html = new HTMLReplacer().GetPageHTML(project.Page("p"));

            Assert.Contains("<tr><td>Alice</td></tr><tr><td>Bob</td></tr><tr><td>Carol</td></tr>", html);
            Assert.DoesNotContain("Grid c", html);
        }
    }
}
