// Stand-in for AjaxControlToolkit's CalendarExtender, which no registry here serves.
// It opens the browser's own date picker when the popup button is clicked and writes
// the picked date into the target text box as yyyy-MM-dd.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Has no Format property; the toolkit's extender has one.
    /// </summary>
    public class CalendarExtender : Control
    {
        public String TargetControlID { get; set; }

        public String PopupButtonID { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            String targetId = NamingContainer.FindControl(TargetControlID).ClientID;
            String buttonId = NamingContainer.FindControl(PopupButtonID).ClientID;

            writer.Write("<input type='date' id='" + ClientID + "' tabindex='-1' style='width:0;height:0;padding:0;border:0;opacity:0;'" +
                " onchange=\"document.getElementById('" + targetId + "').value=this.value;\" />");
            writer.Write("<script type='text/javascript'>document.getElementById('" + buttonId + "').onclick=function(){" +
                "document.getElementById('" + ClientID + "').showPicker();};</script>");
        }
    }
}
