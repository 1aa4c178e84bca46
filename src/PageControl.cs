/*
 * Renders a pager for an ASP.NET page as plain HTML. It can show a summary line, first, previous,
 * numbered, next and last links, a drop-down of every page and a text box with a jump button, and
 * each link reloads the page with a page-number query parameter. Every setting lives in ViewState,
 * and a getter returns a built-in default until a value is stored. Bind stores the numbers in a
 * fixed order because the PageIndex setter checks against PageCount. RenderContents fills in
 * PageCount when it is 0, and Render then adds a script that the text box and button call by name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Symelin
{
    /// <summary>
    /// PageControl类分页控件。
    /// </summary>
    [DefaultProperty("PageIndex"),
     ToolboxData("<{0}:PageControl runat=server></{0}:PageControl>")]
    public class PageControl : WebControl
    {
        /// <summary>
        /// 每页条数
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("5")]
        [Localizable(true)]
        [Description("每页条数")]
        public int PageSize
        {
            get
            {
                // Returns 5 until a size is stored; RenderContents divides by this value, so it
                // must stay positive.
                if (ViewState["PageSize"] == null)
                    return 5;
                else
                    return (int)ViewState["PageSize"];
            }
            set
            {
                // Zero or negative sizes are ignored and the previous value, or the default 5,
                // remains, which keeps the page-count division in RenderContents from dividing by
                // zero.
                if (value > 0)
                    ViewState["PageSize"] = value;
            }
        }

        /// <summary>
        /// PageIndex属性
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("1")]
        [Localizable(true)]
        [Description("当前页码")]
        public int PageIndex
        {
            get
            {
                // Defaults to the first page when nothing is stored.
                if (ViewState["PageIndex"] == null)
                    return 1;
                else
                    return (int)ViewState["PageIndex"];
            }
            set
            {
                // Any value is accepted while PageCount is 0, because the real count is only
                // worked out at render time; otherwise only 1..PageCount is stored. For example,
                // with PageCount 3, setting 5 is silently ignored and the old index stays.
                if (PageCount == 0 || (value >= 1 && value <= PageCount))
                    ViewState["PageIndex"] = value;
            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("1")]
        [Localizable(true)]
        [Description("总页数,设为0则由系统自动计算")]
        public int PageCount
        {
            get
            {
                // Returns 1 until a count is stored; a stored 0 tells RenderContents to compute
                // the count from Count and PageSize.
                if (ViewState["PageCount"] == null)
                    return 1;
                else
                    return (int)ViewState["PageCount"];
            }
            set
            {
                // Negative counts are ignored; 0 is kept on purpose as the "compute it" marker.
                if (value >= 0)
                    ViewState["PageCount"] = value;
            }
        }

        /// <summary>
        /// 数据总条数
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("1")]
        [Localizable(true)]
        [Description("数据总条数")]
        public int Count
        {
            get
            {
                // Returns 1 when unset, so an unbound control still renders one page instead of
                // NoCountString.
                if (ViewState["Count"] == null)
                    return 1;
                else
                    return (int)ViewState["Count"];
            }
            set
            {
                // Negative totals are ignored; a stored 0 makes RenderContents write only
                // NoCountString.
                if (value >= 0)
                    ViewState["Count"] = value;
            }
        }

        /// <summary>
        /// 页码参数
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("page")]
        [Localizable(true)]
        [Description("页码参数")]
        public string PageIndexParameter
        {
            get
            {
                // The name defaults to "page"; it is both stripped from PageUrl and appended with
                // the page number when links are built.
                if (ViewState["PageIndexParameter"] == null)
                    return "page";
                else
                    return (string)ViewState["PageIndexParameter"];
            }
            set
            {
                // Blank or whitespace-only names are ignored, leaving the previous name or "page";
                // a null value reaches Trim and throws.
                if (value.Trim() != String.Empty)
                    ViewState["PageIndexParameter"] = value;
            }
        }

        /// <summary>
        /// 页Url
        /// </summary>
        [Category("数据")]
        [Bindable(true)]
        [DefaultValue("当前页Url")]
        [Localizable(true)]
        [Description("页Url")]
        public string PageUrl
        {
            get
            {
                // Empty until set; Bind fills it from its argument or from the current request
                // URL.
                if (ViewState["PageUrl"] == null)
                    return String.Empty;
                else
                    return (string)ViewState["PageUrl"];
            }
            set
            {
                ViewState["PageUrl"] = value;
            }
        }

        /// <summary>
        /// 是否显示基本信息
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示基本信息")]
        public bool ShowBasicInfo
        {
            get
            {
                // Returns true until a value is stored, like the other Show* switches below.
                if (ViewState["ShowBasicInfo"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowBasicInfo"];
            }
            set
            {
                ViewState["ShowBasicInfo"] = value;
            }
        }

        /// <summary>
        /// 是否显示首页
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示首页")]
        public bool ShowFirstPageUrl
        {
            get
            {
                if (ViewState["ShowFirstPageUrl"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowFirstPageUrl"];
            }
            set
            {
                ViewState["ShowFirstPageUrl"] = value;
            }
        }

        /// <summary>
        /// 是否显示上一页
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示上一页")]
        public bool ShowPreviousPageUrl
        {
            get
            {
                if (ViewState["ShowPreviousPageUrl"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowPreviousPageUrl"];
            }
            set
            {
                ViewState["ShowPreviousPageUrl"] = value;
            }
        }

        /// <summary>
        /// 是否显示下一页
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示下一页")]
        public bool ShowNextPageUrl
        {
            get
            {
                if (ViewState["ShowNextPageUrl"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowNextPageUrl"];
            }
            set
            {
                ViewState["ShowNextPageUrl"] = value;
            }
        }

        /// <summary>
        /// 是否显示最后一页
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示最后一页")]
        public bool ShowLastPageUrl
        {
            get
            {
                if (ViewState["ShowLastPageUrl"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowLastPageUrl"];
            }
            set
            {
                ViewState["ShowLastPageUrl"] = value;
            }
        }

        /// <summary> 
        /// 显示相邻几页
        /// </summary> 
        [Description("显示相邻几页,0为全部显示"), Category("数据"), Bindable(true), Localizable(true), DefaultValue("0")]
        public int NearPageCount
        {
            get
            {
                // Returns 5 when nothing is stored.
                if (ViewState["NearPageCount"] == null)
                    return 5;
                else
                {
                    int count = (int)ViewState["NearPageCount"];
                    // Stored values are never negative because the setter rejects them, but any
                    // negative read is still clamped to 0.
                    if (count >= 0)
                    {
                        return count;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            set
            {
                // 0 is accepted and means every page number is listed; negatives are ignored.
                if (value >= 0)
                    ViewState["NearPageCount"] = value;
            }
        }

        /// <summary>
        /// 基本信息显示方式
        /// </summary>
        [Category("外观"), Bindable(true), Localizable(true), DefaultValue("第{0}页/共{1}页,共{2}条记录")]
        [Description("基本信息显示方式")]
        public string BasicInfoFormat
        {
            get
            {
                // RenderContents passes {0} the current page, {1} the page count and {2} the
                // record count, so a custom format must use only these three places.
                if (ViewState["BasicInfoFormat"] == null)
                    return "第{0}页/共{1}页,共{2}条记录";
                else
                    return (string)ViewState["BasicInfoFormat"];
            }
            set
            {
                ViewState["BasicInfoFormat"] = value;
            }
        }

        /// <summary>
        /// 数字页显示方式
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("{0}")]
        [Localizable(true)]
        [Description("数字页显示方式")]
        public string PageInfoFormat
        {
            get
            {
                // {0} receives the page number, both for numbered links and for drop-down option
                // text.
                if (ViewState["PageInfoFormat"] == null)
                    return "{0}";
                else
                    return (string)ViewState["PageInfoFormat"];
            }
            set
            {
                ViewState["PageInfoFormat"] = value;
            }
        }

        /// <summary>
        /// 无记录时显示的文字
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("未找到任何记录！")]
        [Localizable(true)]
        [Description("无记录时显示的文字")]
        public string NoCountString
        {
            get
            {
                // Written instead of the whole pager when Count is 0.
                if (ViewState["NoCountString"] == null)
                    return "未找到任何记录！";
                else
                    return (string)ViewState["NoCountString"];
            }
            set
            {
                ViewState["NoCountString"] = value;
            }
        }

        /// <summary>
        /// 是否显示下拉框
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示下拉框")]
        public bool ShowDropDownList
        {
            get
            {
                if (ViewState["ShowDropDownList"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowDropDownList"];
            }
            set
            {
                ViewState["ShowDropDownList"] = value;
            }
        }

        /// <summary>
        /// 是否显示文本框
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("是否显示文本框")]
        public bool ShowTextBox
        {
            get
            {
                if (ViewState["ShowTextBox"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowTextBox"];
            }
            set
            {
                ViewState["ShowTextBox"] = value;
            }
        }

        /// <summary>
        /// 转到第几页的按钮上的文本
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("转到")]
        [Localizable(true)]
        [Description("转到第几页的按钮上的文本")]
        public string ButtonText
        {
            get
            {
                // Used as the value of the jump button next to the page text box.
                if (ViewState["ButtonText"] == null)
                    return "转到";
                else
                    return (string)ViewState["ButtonText"];
            }
            set
            {
                ViewState["ButtonText"] = value;
            }
        }

        /// <summary>
        /// 未填入数字时，是否提示
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("true")]
        [Localizable(true)]
        [Description("未填入数字时，是否提示")]
        public bool ShowPrompt
        {
            get
            {
                if (ViewState["ShowPrompt"] == null)
                    return true;
                else
                    return (bool)ViewState["ShowPrompt"];
            }
            set
            {
                ViewState["ShowPrompt"] = value;
            }
        }

        /// <summary>
        /// 填写错误时提示的内容
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("请输入正确的页码！")]
        [Localizable(true)]
        [Description("填写错误时提示的内容")]
        public string PromptText
        {
            get
            {
                // Shown by the generated script in an alert when the typed page is empty or out of
                // range and ShowPrompt is on.
                if (ViewState["PromptText"] == null)
                    return "请输入正确的页码！";
                else
                    return (string)ViewState["PromptText"];
            }
            set
            {
                ViewState["PromptText"] = value;
            }
        }

        /// <summary>
        /// 第一页显示的文本
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("首页")]
        [Localizable(true)]
        [Description("第一页显示的文本")]
        public string FirstPageText
        {
            get
            {
                if (ViewState["FirstPageText"] == null)
                    return "首页";
                else
                    return (string)ViewState["FirstPageText"];
            }
            set
            {
                ViewState["FirstPageText"] = value;
            }
        }

        /// <summary>
        /// 上一页显示的文本
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("上一页")]
        [Localizable(true)]
        [Description("上一页显示的文本")]
        public string PreviousPageText
        {
            get
            {
                if (ViewState["PreviousPageText"] == null)
                    return "上一页";
                else
                    return (string)ViewState["PreviousPageText"];
            }
            set
            {
                ViewState["PreviousPageText"] = value;
            }
        }

        /// <summary>
        /// 下一页显示的文本
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("下一页")]
        [Localizable(true)]
        [Description("下一页显示的文本")]
        public string NextPageText
        {
            get
            {
                if (ViewState["NextPageText"] == null)
                    return "下一页";
                else
                    return (string)ViewState["NextPageText"];
            }
            set
            {
                ViewState["NextPageText"] = value;
            }
        }

        /// <summary>
        /// 末页显示的文本
        /// </summary>
        [Category("外观")]
        [Bindable(true)]
        [DefaultValue("末页")]
        [Localizable(true)]
        [Description("末页显示的文本")]
        public string LastPageText
        {
            get
            {
                if (ViewState["LastPageText"] == null)
                    return "末页";
                else
                    return (string)ViewState["LastPageText"];
            }
            set
            {
                ViewState["LastPageText"] = value;
            }
        }

        #region 公共方法

        /// <summary>
        /// 绘制显示内容
        /// </summary>
        /// <param name="output"></param>
        protected override void RenderContents(HtmlTextWriter output)
        {
            // Only a positive record count draws the pager; Count 0 writes NoCountString and
            // nothing else.
            if (Count > 0)
            {
                // Integer ceiling of Count / PageSize: Count 23, PageSize 5 gives (22 / 5) + 1 = 5
                // pages, while Count 20 gives (19 / 5) + 1 = 4. The result is stored back, so
                // later code and the script from Render see the computed count.
                if (PageCount == 0)
                    PageCount = (Count - 1) / PageSize + 1;//计算总页数

                if (this.ShowBasicInfo)
                {
                    // The format string is applied as given and written without HTML encoding.
                    output.Write(string.Format(BasicInfoFormat, PageIndex, PageCount, Count));
                    output.Write("&nbsp;");
                }

                if (this.ShowFirstPageUrl)
                {
                    // The first-page link always targets page 1.
                    WritePageUrl(output, 1, this.FirstPageText);
                    output.Write("&nbsp;");
                }

                if (this.ShowPreviousPageUrl)
                {
                    // On page 1 this asks for page 0, which WritePageUrl clamps to 1, so the link
                    // points at the current page instead of disappearing.
                    WritePageUrl(output, PageIndex - 1, this.PreviousPageText);
                    output.Write("&nbsp;");
                }

                // 0 means no window: every page from 1 to PageCount is written.
                if (NearPageCount == 0)
                {
                    for (int i = 1; i <= PageCount; i++)
                    {
                        // The current page is written as bare text so it cannot be clicked.
                        if (i != PageIndex)
                            WritePageUrl(output, i, String.Format(PageInfoFormat, i));
                        else
                            output.Write(i.ToString());
                        output.Write("&nbsp;");
                    }
                }
                else
                {
                    // Walks a window of NearPageCount pages each side of the current one and skips
                    // numbers outside 1..PageCount. For example, PageIndex 2, NearPageCount 5 and
                    // PageCount 4 loop i from -3 to 7 but print only 1 to 4.
                    for (int i = PageIndex - NearPageCount; i <= PageIndex + NearPageCount; i++)
                    {
                        if (i >= 1 && i <= PageCount)
                        {
                            if (i != PageIndex)
                                WritePageUrl(output, i, String.Format(PageInfoFormat, i));
                            else
                                output.Write(i.ToString());
                            output.Write("&nbsp;");
                        }
                    }
                }

                if (this.ShowNextPageUrl)
                {
                    // On the last page this asks for PageCount + 1, which WritePageUrl clamps back
                    // to PageCount.
                    WritePageUrl(output, PageIndex + 1, this.NextPageText);
                    output.Write("&nbsp;");
                }

                if (this.ShowLastPageUrl)
                {
                    // Targets the computed or bound PageCount.
                    WritePageUrl(output, PageCount, this.LastPageText);
                    output.Write("&nbsp;");
                }
                if (this.ShowDropDownList)
                {
                    // The change handler navigates straight to the chosen option's value, which
                    // holds a complete URL.
                    output.AddAttribute(HtmlTextWriterAttribute.Onchange, "javascript:location.href=this.value;");
                    output.RenderBeginTag(HtmlTextWriterTag.Select);
                    for (int i = 1; i <= PageCount; i++)
                    {
                        // Each option value is the URL with the page parameter stripped, plus
                        // name=number. Attributes added before RenderBeginTag go onto the next
                        // tag, so they must come before the Option begin tag.
                        output.AddAttribute(HtmlTextWriterAttribute.Value, ReplaceParamentFromUrl(PageUrl, PageIndexParameter) + PageIndexParameter + "=" + i.ToString());
                        // Only the current page's option gets the selected attribute.
                        if (i == PageIndex)
                            output.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");                                                                        
                        output.RenderBeginTag(HtmlTextWriterTag.Option);
                        output.Write(string.Format(PageInfoFormat, i));
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();
                    output.Write("&nbsp;");
                }

                if (this.ShowTextBox)
                {
                    // The id is UniqueID plus "txtPageIndex", the same id that the GoPage function
                    // from GetScript reads; the two must change together.
                    output.AddAttribute(HtmlTextWriterAttribute.Id, this.UniqueID + "txtPageIndex");
                    output.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                    output.AddAttribute(HtmlTextWriterAttribute.Value, this.PageIndex.ToString());
                    // Calls the key filter that GetScript emits under the same UniqueID prefix.
                    output.AddAttribute("onkeypress", this.UniqueID + "IsNumber()");
                    output.AddStyleAttribute(HtmlTextWriterStyle.Width, "30px");
                    output.RenderBeginTag(HtmlTextWriterTag.Input);
                    output.RenderEndTag();                                          

                    output.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                    output.AddAttribute(HtmlTextWriterAttribute.Value, this.ButtonText);
                    // Calls the navigation function from GetScript; both functions exist only
                    // because Render writes the script whenever ShowTextBox is on.
                    output.AddAttribute(HtmlTextWriterAttribute.Onclick, this.UniqueID + "GoPage()");
                    output.RenderBeginTag(HtmlTextWriterTag.Input);
                    output.RenderEndTag();                    
                }
            }
            else
            {
                // Reached when Count is 0, whether set through Bind or directly.
                output.Write(this.NoCountString);
            }
        }

        /// <summary>
        /// 生成指定页的超连接
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="pageIndex"></param>
        /// <param name="Descn"></param>
        private void WritePageUrl(HtmlTextWriter writer, int pageIndex, string Descn)
        {
            // Clamps to 1..PageCount so the previous and next links on the edge pages stay valid
            // page numbers.
            if (pageIndex < 1) pageIndex = 1;
            if (pageIndex > PageCount) pageIndex = PageCount;
                    
            // Builds the href from the stripped URL; for example PageUrl
            // "list.aspx?page=3&type=a", parameter "page" and index 4 give
            // "list.aspx?type=a&page=4".
            writer.AddAttribute(HtmlTextWriterAttribute.Href, ReplaceParamentFromUrl(PageUrl, PageIndexParameter) + PageIndexParameter + "=" + pageIndex.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(Descn);
            writer.RenderEndTag();
        }

        /// <summary>
        /// base.Render writes the outer tag and calls RenderContents, so any page count worked out
        /// there is already stored before GetScript reads it.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // The script is written after the control's closing tag and only when the text box
            // exists, since only the text box and button call it.
            if (ShowTextBox)//如果允许输入,添加验证脚本 
            {
                writer.WriteLine(this.GetScript());
            }
        }

        /// <summary>
        /// Both functions are named with UniqueID as a prefix so several pagers on one page get
        /// separate functions that do not overwrite each other.
        /// </summary>
        protected string GetScript()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script type=\"text/javascript\">");
            sb.AppendLine(string.Format("function {0}IsNumber()", this.UniqueID));
            sb.AppendLine("{");
            // Key codes 48 to 57 are the digits 0 to 9, 46 is the full stop and 13 is Enter; any
            // other key has its key code set to 0.
            sb.AppendLine("    if((event.keyCode>57||event.keyCode<48)&&event.keyCode!=46&&event.keyCode!=13)");
            sb.AppendLine("          event.keyCode=0;");//如果输入不是数字，清空. 
            // Enter in the text box jumps to the typed page at once.
            sb.AppendLine("    if(event.keyCode==13)");
            sb.AppendLine(string.Format("          {0}GoPage();", this.UniqueID));
            sb.AppendLine("}");
            sb.AppendLine(string.Format("function {0}GoPage()", this.UniqueID));
            sb.AppendLine("{");
            // Reads the text box by the id that RenderContents gave it.
            sb.AppendLine(string.Format("    var pageIndex=document.getElementById(\"{0}txtPageIndex\").value;", this.UniqueID));
            if (this.ShowPrompt)
            {
                // The page count is written into the script as a fixed number at render time, so
                // the check uses the count as of this request.
                sb.AppendLine(string.Format("    if(pageIndex==\"\" || pageIndex<1 || pageIndex>{0})", this.PageCount));
                sb.AppendLine(string.Format("        alert(\"{0}\");", this.PromptText));
                // With ShowPrompt on, this else makes navigation happen only when the check
                // passes; with it off, the script always navigates.
                sb.AppendLine("    else");
            }
            // The prefix is the stripped URL plus the parameter name, escaped for a double-quoted
            // script string; the script then adds "=" and the typed value.
            sb.AppendLine(string.Format("        location=\"{0}=\"+pageIndex;", EncodeScriptString(ReplaceParamentFromUrl(PageUrl, PageIndexParameter) + PageIndexParameter)));
            sb.AppendLine("}");
            sb.AppendLine("</script>");
            return sb.ToString();
        }

        /// <summary>
        /// 绑定数据。
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="count"></param>
        /// <param name="pageCount"></param>
        /// <param name="pageUrl"></param>
        /// <param name="pageIndexParameter"></param>
        public void Bind(int pageIndex, int pageSize, int count, int pageCount, string pageUrl, string pageIndexParameter)
        {
            // Count, PageSize and PageCount are stored before PageIndex because the PageIndex
            // setter checks the value against PageCount; a pageCount of 0 lets any index through.
            this.Count = count;
            this.PageSize = pageSize;
            this.PageCount = pageCount;
            this.PageIndex = pageIndex;

            // An empty or null pageUrl falls back to the current request's address.
            if (!String.IsNullOrEmpty(pageUrl))
            {
                this.PageUrl = pageUrl;
            }
            else
            {
                // Needs the control to belong to a Page that is serving a request.
                PageUrl = this.Page.Request.Url.ToString();
            }

            // Passes through the setter, so a blank name leaves the earlier or default name in
            // place.
            this.PageIndexParameter = pageIndexParameter;            
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="count"></param>
        /// <param name="pageUrl"></param>
        /// <param name="pageIndexParameter"></param>
        public void Bind(int pageIndex, int pageSize, int count, string pageUrl, string pageIndexParameter)
        {
            // Passes a page count of 0 so RenderContents works it out from count and pageSize.
            Bind(pageIndex, pageSize, count, 0, pageUrl, pageIndexParameter);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 将文本编码为可放入脚本字符串常量中的形式
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EncodeScriptString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < ' ' || c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            // Other characters are copied unchanged.
            return sb.ToString();
        }

        /// <summary>
        /// 根据参数从Url中去掉指定参数
        /// </summary>
        /// <param name="url"></param>
        /// <param name="throwParameter"></param>
        /// <returns></returns>
        private string ReplaceParamentFromUrl(string url,string throwParameter )
        {
            // The result always ends in '?' or '&', ready for the caller to append name=value. For
            // example "a.aspx" gives "a.aspx?", and "a.aspx?page=2&x=1" with "page" gives
            // "a.aspx?x=1&".
            string newUrl=url;
                if(url.IndexOf('?')>=0)
                {
                    newUrl=url.Remove(url.IndexOf('?'));
                    newUrl+="?";
                    url=url.Substring(url.IndexOf('?')+1);
                    // Empty pieces such as the one between "&&" are dropped, so they never add a
                    // stray "&".
                    string[] parameters=url.Split(new char[]{'&'},StringSplitOptions.RemoveEmptyEntries);
                    for(int i=0;i<parameters.Length;i++)
                    {
                        string para=parameters[i];
                        int equalsIndex=para.IndexOf('=');
                        // A piece with no '=' is treated as a name with no value.
                        string name=equalsIndex>=0?para.Remove(equalsIndex):para;
                        // Names are compared without regard to case, and every matching piece is
                        // removed, not just the first.
                        if(name.ToLower()!=throwParameter.ToLower())
                            newUrl+=para+"&";
                    }
                }
                else
                {
                    // A URL with no query string gets a bare '?'.
                    newUrl += "?";
                }            
            return newUrl;
        }

        #endregion
    }
}
