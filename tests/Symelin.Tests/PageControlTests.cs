/*
 * Exercises PageControl by binding it to a result, rendering it into a string through an
 * HtmlTextWriter, and matching the HTML. The tests cover the summary text, the numbered, first,
 * previous, next and last links, the drop-down list, the go-to box with its script, URL rebuilding
 * around the page parameter, and setters that reject out-of-range values. Several tests change
 * properties after binding and render again, so each render reflects the control's current state.
 */
using System.IO;
using System.Web.UI;
using Xunit;

namespace Symelin.Tests
{
    public class PageControlTests
    {
        /// <summary>
        /// Renders the whole control, outer span included, and returns the markup.
        /// </summary>
        static string Render(PageControl control)
        {
            StringWriter text = new StringWriter();
            control.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        static string Link(string url, string text)
        {
            return "<a href=\"" + url + "\">" + text + "</a>";
        }

        [Fact]
        public void BoundResultWritesSummaryLinksListAndBox()
        {
            PageControl pager = new PageControl { ID = "pager" };
            // The arguments are page 2, 10 per page, 45 records and 5 pages. The current page 2 is
            // written as plain text between the links, and every link escapes & as &amp;.
            pager.Bind(2, 10, 45, 5, "list.aspx?k=a", "page");
            string html = Render(pager);

            Assert.StartsWith("<span id=\"pager\">第2页/共5页,共45条记录&nbsp;", html);
            Assert.Contains(Link("list.aspx?k=a&amp;page=1", "首页") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=1", "上一页") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=1", "1") + "&nbsp;2&nbsp;"
                + Link("list.aspx?k=a&amp;page=3", "3") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=4", "4") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=5", "5") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=3", "下一页") + "&nbsp;"
                + Link("list.aspx?k=a&amp;page=5", "末页") + "&nbsp;<select onchange=\"javascript:location.href=this.value;\">", html);
            // Splitting on "<option " yields one more piece than there are options, so this
            // asserts one option per page.
            Assert.Equal(5, html.Split(new[] { "<option " }, System.StringSplitOptions.None).Length - 1);
            Assert.Contains("<option value=\"list.aspx?k=a&amp;page=2\" selected=\"selected\">", html);
            Assert.Contains("<input id=\"pagertxtPageIndex\" type=\"text\" value=\"2\" onkeypress=\"pagerIsNumber()\" style=\"width:30px;\" />"
                + "<input type=\"button\" value=\"转到\" onclick=\"pagerGoPage()\" /></span>", html);
        }

        [Fact]
        public void PageCountIsDerivedFromCountAndPageSize()
        {
            PageControl pager = new PageControl { ID = "pager" };
            // Without a page count, 23 records at 5 per page gives 23/5 = 4.6, rounded up to 5
            // pages.
            pager.Bind(1, 5, 23, "u.aspx", "p");
            string html = Render(pager);

            Assert.Contains("第1页/共5页,共23条记录", html);
            Assert.Contains(Link("u.aspx?p=5", "末页"), html);
            Assert.Contains("pageIndex>5)", html);
            Assert.Equal(5, pager.PageCount);
        }

        [Fact]
        public void NearPageCountLimitsNumberedLinks()
        {
            PageControl pager = new PageControl { NearPageCount = 1, ShowDropDownList = false };
            // With NearPageCount 1 and current page 5, only pages 4 and 6 get numbered links
            // around it.
            pager.Bind(5, 1, 10, 10, "u.aspx", "page");
            string html = Render(pager);

            Assert.Contains("&nbsp;" + Link("u.aspx?page=4", "4") + "&nbsp;5&nbsp;" + Link("u.aspx?page=6", "6") + "&nbsp;" + Link("u.aspx?page=6", "下一页"), html);
            Assert.DoesNotContain(">3</a>", html);
            Assert.DoesNotContain(">7</a>", html);

            // Zero lifts the limit, so all ten pages appear, with the current one as plain text.
            pager.NearPageCount = 0;
            html = Render(pager);
            for (int i = 1; i <= 10; i++)
                Assert.Contains(i == 5 ? "&nbsp;5&nbsp;" : Link("u.aspx?page=" + i, i.ToString()), html);
        }

        [Fact]
        public void NoRecordsWritesOnlyNoCountString()
        {
            PageControl pager = new PageControl { NoCountString = "nothing" };
            // With zero records only NoCountString is written, with no links, list or box.
            pager.Bind(1, 10, 0, "u.aspx", "page");
            string html = Render(pager);

            Assert.StartsWith("<span>nothing</span>", html);
            Assert.DoesNotContain("<a ", html);
            Assert.DoesNotContain("<select", html);
            Assert.DoesNotContain("<input", html);
        }

        /// <summary>
        /// The page parameter is removed whatever its case or value, empty segments from doubled or
        /// trailing &amp; are dropped, and page=3 is appended last. A URL without a query gains
        /// ?page=3.
        /// </summary>
        [Theory]
        [InlineData("list.aspx?page=7&k=a&sort=b", "list.aspx?k=a&amp;sort=b&amp;page=3")]
        [InlineData("list.aspx?PAGE=7&k=a", "list.aspx?k=a&amp;page=3")]
        [InlineData("list.aspx?page&k=a", "list.aspx?k=a&amp;page=3")]
        [InlineData("list.aspx?&&k=a&&page=2&", "list.aspx?k=a&amp;page=3")]
        [InlineData("list.aspx", "list.aspx?page=3")]
        public void UrlIsRebuiltWithoutThePageParameter(string pageUrl, string lastPageUrl)
        {
            PageControl pager = new PageControl();
            pager.Bind(1, 10, 30, 3, pageUrl, "page");

            Assert.Contains(Link(lastPageUrl, "末页"), Render(pager));
        }

        [Fact]
        public void GoToPageScriptFollowsTheControl()
        {
            PageControl pager = new PageControl { ID = "pager", PromptText = "bad page" };
            pager.Bind(1, 10, 30, 3, "u.aspx?k=</script>", "page");
            string html = Render(pager);
            // Adding 7 skips the closing span tag, so script starts at the script element that
            // directly follows the control.
            string script = html.Substring(html.IndexOf("</span><script type=\"text/javascript\">") + 7);

            Assert.Contains("function pagerIsNumber()", script);
            Assert.Contains("pagerGoPage();", script);
            Assert.Contains("function pagerGoPage()", script);
            Assert.Contains("document.getElementById(\"pagertxtPageIndex\").value;", script);
            // The bound page count of 3 becomes the upper limit the script checks.
            Assert.Contains("if(pageIndex==\"\" || pageIndex<1 || pageIndex>3)", script);
            Assert.Contains("alert(\"bad page\");", script);
            Assert.Contains("location=\"u.aspx?k=\\u003c/script\\u003e\\u0026page=\"+pageIndex;", script);
            Assert.DoesNotContain("k=</script>", html);

            // Turning off the prompt drops the alert. Turning off the text box then drops both the
            // inputs and the script.
            pager.ShowPrompt = false;
            Assert.DoesNotContain("alert(", Render(pager));

            pager.ShowTextBox = false;
            html = Render(pager);
            Assert.DoesNotContain("<script", html);
            Assert.DoesNotContain("<input", html);
        }

        [Fact]
        public void AppearanceSettingsChangeWhatIsWritten()
        {
            // Setting the properties directly, without Bind, renders the same way. PageInfoFormat
            // wraps each page number in the numbered links and list options, and BasicInfoFormat
            // gives the summary 2/3/3 here.
            PageControl pager = new PageControl
            {
                Count = 3, PageSize = 1, PageCount = 3, PageIndex = 2, PageUrl = "u.aspx", PageIndexParameter = "p",
                BasicInfoFormat = "{0}/{1}/{2}", PageInfoFormat = "[{0}]",
                FirstPageText = "First", PreviousPageText = "Prev", NextPageText = "Next", LastPageText = "Last", ButtonText = "Go"
            };
            string html = Render(pager);

            Assert.StartsWith("<span>2/3/3&nbsp;" + Link("u.aspx?p=1", "First") + "&nbsp;" + Link("u.aspx?p=1", "Prev") + "&nbsp;"
                + Link("u.aspx?p=1", "[1]") + "&nbsp;2&nbsp;" + Link("u.aspx?p=3", "[3]") + "&nbsp;"
                + Link("u.aspx?p=3", "Next") + "&nbsp;" + Link("u.aspx?p=3", "Last") + "&nbsp;<select", html);
            Assert.Contains("[2]", html.Substring(html.IndexOf("selected=\"selected\"")));
            Assert.Contains("value=\"Go\"", html);

            // With every optional part turned off, only the numbered links remain inside the span.
            pager.ShowBasicInfo = pager.ShowFirstPageUrl = pager.ShowPreviousPageUrl = false;
            pager.ShowNextPageUrl = pager.ShowLastPageUrl = pager.ShowDropDownList = pager.ShowTextBox = false;
            Assert.Equal("<span>" + Link("u.aspx?p=1", "[1]") + "&nbsp;2&nbsp;" + Link("u.aspx?p=3", "[3]") + "&nbsp;</span>", Render(pager));
        }

        [Fact]
        public void PreviousAndNextStayWithinFirstAndLastPage()
        {
            PageControl pager = new PageControl();
            // On the first page the previous link points back to page 1, and on the last page the
            // next link points to page 3 itself.
            pager.Bind(1, 10, 30, 3, "u.aspx", "page");
            Assert.Contains(Link("u.aspx?page=1", "上一页"), Render(pager));

            pager.PageIndex = 3;
            Assert.Contains(Link("u.aspx?page=3", "下一页"), Render(pager));
        }

        [Fact]
        public void SettersIgnoreValuesOutOfRange()
        {
            PageControl pager = new PageControl();
            pager.Bind(2, 10, 30, 3, "u.aspx", "p");
            // Page 4 exceeds the page count of 3 and page 0 is below 1, so both are ignored. The
            // zero size, negative count, blank parameter name and zero page count are ignored too,
            // and the summary and links still show the values from Bind.
            pager.PageIndex = 4;
            pager.PageIndex = 0;
            pager.PageSize = 0;
            pager.Count = -1;
            pager.PageIndexParameter = " ";
            pager.PageCount = 0;
            string html = Render(pager);

            Assert.Contains("第2页/共3页,共30条记录", html);
            Assert.Contains(Link("u.aspx?p=1", "首页"), html);
        }
    }
}
