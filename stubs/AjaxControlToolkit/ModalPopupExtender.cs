// Stand-in for AjaxControlToolkit's ModalPopupExtender (the toolkit is not served here).
// It shows the popup control only in the response of the request that called Show(), and hides it otherwise.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        bool shown;

        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }

        public void Show()
        {
            shown = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            NamingContainer.FindControl(PopupControlID).Visible = shown;
        }
    }
}
