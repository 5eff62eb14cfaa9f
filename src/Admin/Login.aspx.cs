/*
 * Admin sign-in page. The typed name and password are looked up in the admin table. A match stores
 * the name in the session and opens the admin home page.
 */
using System;
using System.Web.UI;

public partial class Admin_Login : System.Web.UI.Page
{
    AccomodationProperty AP = new AccomodationProperty();

    protected void Button1_Click(object sender, EventArgs e)
    {
        AP.AdminUsername = TextBox1.Text;
        AP.AdminPassword = TextBox2.Text;
        // Any matching row counts as success. Zero rows shows the alert and leaves the session
        // unchanged.
        if (AP.AdminLoginData(AP).Rows.Count > 0)
        {
            Session["AdminUserName"] = AP.AdminUsername;
            Response.Redirect("Default.aspx");
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Enter Correct User Name and Password');", true);
        }
    }
}
