using System;
using System.Net;
using System.Text;
using Model.Obiekty;

namespace Model.AutoMailer
{
    /// <summary>
    /// The HTML pieces of a reminder mail: a style block and one small table per node.
    /// </summary>
    internal static class GenerateHtmlForNode
    {
        public static string htmlStyle()
        {
            return "<style>table.node{border-collapse:collapse;margin:4px 0;}table.node td{border:1px solid #999;padding:2px 6px;}</style>";
        }

        /// <summary>
        /// Name and short name of the node; for a device also its last test and the date the next
        /// one is due (last test plus the node's test interval in months).
        /// </summary>
        public static string htmlForNode(itemNode node)
        {
            StringBuilder html = new StringBuilder("<table class=\"node\">");
            row(html, node.type.ToString(), node.Name);
            row(html, "ID", node.ShortName);
            if (node.type == itemNode.NodeType.Device && node.LastTest != DateTime.MinValue && node.LastTest != DateTime.MaxValue)
            {
                row(html, "Last test", node.LastTest.ToShortDateString());
                row(html, "Next test", node.LastTest.AddMonths(node.GetTestsOffset()).ToShortDateString());
            }
            html.Append("</table>");
            return html.ToString();
        }

        private static void row(StringBuilder html, string name, string value)
        {
            html.Append("<tr><td>" + WebUtility.HtmlEncode(name) + "</td><td>" + WebUtility.HtmlEncode(value ?? string.Empty) + "</td></tr>");
        }
    }
}
