<%@ Page Language="C#" %>
<%@ Register Assembly="Symelin" Namespace="Symelin" TagPrefix="sy" %>
<script runat="server">
    const int ItemCount = 237, PageSize = 10;

    void Page_Load(object sender, EventArgs e)
    {
        int page;
        if (!int.TryParse(Request.QueryString["page"], out page))
            page = 1;

        System.Text.StringBuilder items = new System.Text.StringBuilder();
        for (int i = (page - 1) * PageSize + 1; i <= Math.Min(page * PageSize, ItemCount); i++)
            items.AppendFormat("<li>Item {0}</li>", i);
        Items.Text = items.ToString();

        // An empty pageUrl makes the pager build its links from this request's URL.
        Pager.Bind(page, PageSize, ItemCount, "", "page");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>PageControl example</title></head>
<body>
    <ul><asp:Literal ID="Items" runat="server" /></ul>
    <sy:PageControl ID="Pager" runat="server" NearPageCount="3" ButtonText="Go" />
</body>
</html>
