/*
 * Runs an admin page that lists and manages users, property categories, property listings, ad
 * plans, ads, countries, states, cities, feedback and agents, each shown in its own grid, details
 * view, data list or drop-down. On the first request Page_Load binds every list. After that,
 * postback handlers read input, call AP and then re-bind only the control they affected, so its
 * rows reflect the change. Toggle commands on the user, property and ad grids depend on each
 * grid's RowDataBound handler, which sets the button's CommandName from its current text. Some IDs
 * pass from a row command to a later popup or button through Session keys such as userid,
 * propertyid and fbid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Drawing;
using System.Net;
using System.Net.Mail;

public partial class Admin_Default : System.Web.UI.Page
{
    AccomodationProperty AP = new AccomodationProperty();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request lets later postbacks keep control state from view
        // state. Rebinding here every time would reset drop-down selections and grid page and edit
        // indexes before the event handlers run.
        if (!IsPostBack)
        {
            FillUsers();

            //Category Tab
            FillPropertyType();
            FillPropertyCategory();

            //PropertyInfo Tab
            FillPropertyInfo();

            //Ads Tab
            FillAdsPlan();
            FillAdsDetails();

            // Location
            FillCity();
            FillCountry();
            FillState();

            FillFeedBack();

            FillAgents();
        }
    }


    private void FillUsers()
    {
        this.GridView1.DataSource = AP.GetAllUserList();
        this.GridView1.DataBind();
    }


    private void FillUserDetail()
    {
        // GridView1_RowCommand stores the id in Session as a string just before calling this.
        // Convert.ToInt16 parses it and throws for non-numeric text or values above 32767, while a
        // missing key converts null to 0.
        this.DetailsView1.DataSource = AP.GetUserDetail(Convert.ToInt16(Session["userid"]));
        this.DetailsView1.DataBind();
    }

    public void FillPropertyType()
    {
        //load the property type 
        this.drpPtype.DataSource = AP.GetPropertyType();
        // The text and value field names must be columns in the returned source, otherwise
        // DataBind throws.
        this.drpPtype.DataTextField = "property_type";
        this.drpPtype.DataValueField = "ptype_id";
        this.drpPtype.DataBind();
    }

    public void FillPropertyCategory()
    {
        this.GridView3.DataSource = AP.GetPropertyCategory();
        this.GridView3.DataBind();
    }

    public void FillPropertyInfo()
    {
        this.GridView4.DataSource = AP.GetPropertyInfo();
        this.GridView4.DataBind();
    }




    public void FillPropertyDetails()
    {

        this.DetailsView2.DataSource = AP.GetPropertyDetails(Convert.ToInt16(Session["propertyid"]));
        this.DetailsView2.DataBind();

    }

    public void FillAdsPlan()
    {
        this.GridView7.DataSource = AP.GetAdsPlan();
        this.GridView7.DataBind();
    }

    public void FillAdsDetails()
    {
        this.GridView6.DataSource = AP.GetAdsDetails();
        this.GridView6.DataBind();
    }


    #region Location

    public void FillCountry()
    {
        this.GridView5.DataSource = AP.GetCountries();
        this.GridView5.DataBind();

        //Country DropDownlist in state
        this.DropDownList1.DataSource = AP.GetCountries();
        this.DropDownList1.DataTextField = "countryname";
        this.DropDownList1.DataValueField = "country_id";
        this.DropDownList1.DataBind();

        //Country DropDownlist in city
        this.DropDownList2.DataSource = AP.GetCountries();
        this.DropDownList2.DataTextField = "countryname";
        this.DropDownList2.DataValueField = "country_id";
        this.DropDownList2.DataBind();




        // Only DropDownList4 gets a "Select Country" item with value 0. It is inserted after
        // DataBind so the binding does not discard it, and Button4_Click1 compares the selected
        // text against this prompt to detect that no country was chosen.
        this.DropDownList4.DataSource = AP.GetCountries();
        this.DropDownList4.DataTextField = "countryname";
        this.DropDownList4.DataValueField = "country_id";
        this.DropDownList4.DataBind();
        ListItem item = new ListItem();
        item.Text = "Select Country";
        item.Value = "0";
        this.DropDownList4.Items.Insert(0, item);
    }

    public void FillState()
    {
        this.GridView8.DataSource = AP.GetStates();
        this.GridView8.DataBind();

        //Statename in city
        this.DropDownList3.DataSource = AP.GetStates();
        this.DropDownList3.DataTextField = "statename";
        this.DropDownList3.DataValueField = "state_id";
        this.DropDownList3.DataBind();
    }

    public void FillCity()
    {
        this.GridView9.DataSource = AP.GetCities();
        this.GridView9.DataBind();
    }

    #endregion


    #region Feedback
    public void FillFeedBack()
    {
        this.DLFeedback.DataSource = AP.GetFeedback();
        this.DLFeedback.DataBind();
    }

    public void FillReplybyFID()
    {
        try
        {
            // The query is re-run for each column read. If it returns no rows, Rows[0] throws and
            // the catch shows the guest image instead.
            if (AP.GetReplyByFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["profile_image"].ToString() != "")
            {
                this.userimg.ImageUrl = AP.GetReplyByFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["profile_image"].ToString();
                this.lbluname.Text = AP.GetReplyByFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["firstname"].ToString() + " " + AP.GetReplyByFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["lastname"].ToString();
            }
            else
            {
                this.userimg.ImageUrl = "../images/guests.png";
                // Session["Uname"] holds the name label text that DLFeedback_ItemCommand stores
                // just before calling this method.
                this.lbluname.Text = Session["Uname"].ToString();
            }
        }
        catch (Exception)
        {
            // Any exception in the block above, such as a missing fbid key or an empty result,
            // ends here with the same fallback used for an empty image path.
            this.userimg.ImageUrl = "../images/guests.png";
            this.lbluname.Text = Session["Uname"].ToString();
        }
    }
    #endregion

    #region Users



    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid only shows the requested page after PageIndex is set and the data is bound
        // again.
        this.GridView1.PageIndex = e.NewPageIndex;
        FillUsers();
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // GridView1_RowDataBound assigns IsActiveF to rows whose button reads True, so clicking it
        // blocks the user. IsActiveT is assigned to the other rows and unblocks.
        if (e.CommandName == "IsActiveF")
        {
            AP.BlockUser(Convert.ToInt16(e.CommandArgument));
        }
        if (e.CommandName == "IsActiveT")
        {
            AP.UnBlockUser(Convert.ToInt16(e.CommandArgument));
        }

        if (e.CommandName == "More")
        {
            // FillUserDetail reads the id back from Session, so it must be stored before the
            // detail view is bound and the modal popup is shown.
            Session["userid"] = e.CommandArgument.ToString();
            FillUserDetail();
            ModalPopupExtender2.Show();
        }

        // Rebinding after every command, including More, refreshes the toggle text and row colours
        // after a block or unblock.
        FillUsers();

    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // The button text carries the active flag. Both "True" and "true" count as active with
            // a white row. Any other text, including empty, counts as inactive, gets a silver row
            // and the unblock command.
            LinkButton linkbutton = (LinkButton)e.Row.FindControl("LinkButton7");
            if (linkbutton.Text == "True" || linkbutton.Text == "true")
            {
                linkbutton.CommandName = "IsActiveF";
                e.Row.BackColor = Color.White;
            }
            else
            {
                linkbutton.CommandName = "IsActiveT";
                e.Row.BackColor = Color.Silver;
            }
        }

    }
    #endregion

    #region Category

    #region PropertyCategory

    protected void btnPCategory_Click(object sender, EventArgs e)
    {

        // The category is stored with the selected type's display text, not its ptype_id value.
        AP.property_type = drpPtype.SelectedItem.Text;
        AP.category_name = txtPCategory.Text;
        AP.InsertPropertyCategory(AP);
        FillPropertyCategory();
    }
    protected void GridView3_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView3.PageIndex = e.NewPageIndex;
        FillPropertyCategory();
    }
    protected void GridView3_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        this.GridView3.EditIndex = -1;
        FillPropertyCategory();
    }
    protected void GridView3_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // DataKeys is indexed by e.RowIndex, the row's position within the current page, and the
        // key must fit a 16-bit integer.
        AP.DeletePropertyCategory(Convert.ToInt16(this.GridView3.DataKeys[e.RowIndex].Value));

        FillPropertyCategory();
    }
    protected void GridView3_RowEditing(object sender, GridViewEditEventArgs e)
    {

        // The label is read before the rebind because FillPropertyCategory replaces the rows.
        // After the rebind, the row at the same index renders its edit template containing the
        // drop-down.
        Label lblptype = (Label)GridView3.Rows[e.NewEditIndex].FindControl("Label26");

        this.GridView3.EditIndex = e.NewEditIndex;

        FillPropertyCategory();


        DropDownList ddlPtype = (DropDownList)GridView3.Rows[e.NewEditIndex].FindControl("drpPtype");
        ddlPtype.DataSource = AP.GetPropertyType();
        ddlPtype.DataTextField = "property_type";
        ddlPtype.DataValueField = "ptype_id";
        ddlPtype.DataBind();
        // FindByText returns null when no type matches the label. IndexOf then gives -1, which
        // leaves the drop-down with no selection.
        ddlPtype.SelectedIndex = ddlPtype.Items.IndexOf(ddlPtype.Items.FindByText(lblptype.Text));
    }
    protected void GridView3_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The key and the edited values must be read from the row before EditIndex is reset and
        // the rebind discards the edit controls.
        AP.pcategory_id = Convert.ToInt16(GridView3.DataKeys[e.RowIndex].Value);

        AP.property_type = ((DropDownList)GridView3.Rows[e.RowIndex].FindControl("drpPtype")).SelectedItem.Text;
        AP.category_name = ((TextBox)GridView3.Rows[e.RowIndex].FindControl("TextBox15")).Text;
        AP.UpdatePropertyCategory(AP);

        //as soon as we are done with the update reset the gridview to be in a non editing mode
        this.GridView3.EditIndex = -1;

        FillPropertyCategory();

    }

    #endregion

    #region PropertyInfo

    protected void GridView4_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "IsActiveF")
        {
            // Same block and unblock convention as the user grid, driven by LinkButton9's text in
            // GridView4_RowDataBound.
            AP.BlockProperty(Convert.ToInt16(e.CommandArgument));

        }
        if (e.CommandName == "IsActiveT")
        {
            AP.UnBlockProperty(Convert.ToInt16(e.CommandArgument));
        }

        if (e.CommandName == "More1")
        {
            // FillPropertyDetails reads this Session value, so it is set before the details view
            // is bound and popup 1 opens.
            Session["propertyid"] = e.CommandArgument.ToString();
            FillPropertyDetails();
            ModalPopupExtender1.Show();
        }
        FillPropertyInfo();
    }
    protected void GridView4_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView4.PageIndex = e.NewPageIndex;
        FillPropertyInfo();
    }
    protected void GridView4_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            LinkButton linkbutton = (LinkButton)e.Row.FindControl("LinkButton9");
            if (linkbutton.Text == "True" || linkbutton.Text == "true")
            {
                linkbutton.CommandName = "IsActiveF";
                e.Row.BackColor = Color.White;
            }
            else
            {
                linkbutton.CommandName = "IsActiveT";
                e.Row.BackColor = Color.Silver;
            }
        }
    }

    #endregion

    #region Ads

    protected void Button2_Click(object sender, EventArgs e)
    {
        AP.plan_name = TextBox33.Text;
        AP.plan_amount = Convert.ToDouble(TextBox35.Text);
        AP.plan_validity = Convert.ToDouble(TextBox36.Text);
        AP.InsertAdsPlan(AP);
        FillAdsPlan();
    }
    protected void GridView7_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        AP.DeleteAdsPlan(Convert.ToInt16(this.GridView7.DataKeys[e.RowIndex].Value));

        FillAdsPlan();
    }
    protected void GridView7_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Entering edit mode only needs EditIndex and a rebind. The edit template's text boxes
        // then supply the values that GridView7_RowUpdating reads.
        this.GridView7.EditIndex = e.NewEditIndex;

        FillAdsPlan();
    }
    protected void GridView7_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        AP.plan_id = Convert.ToInt16(GridView7.DataKeys[e.RowIndex].Value);

        AP.plan_name = ((TextBox)GridView7.Rows[e.RowIndex].FindControl("TextBox38")).Text;
        // TextBox38 holds the name, TextBox37 the amount and TextBox34 the validity, and the two
        // numbers are parsed the same way as in Button2_Click.
        AP.plan_amount = Convert.ToDouble(((TextBox)GridView7.Rows[e.RowIndex].FindControl("TextBox37")).Text);
        AP.plan_validity = Convert.ToDouble(((TextBox)GridView7.Rows[e.RowIndex].FindControl("TextBox34")).Text);
        AP.UpdateAdsPlan(AP);

        //as soon as we are done with the update reset the gridview to be in a non editing mode
        this.GridView7.EditIndex = -1;

        FillAdsPlan();
    }
    protected void GridView7_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        this.GridView7.EditIndex = -1;
        FillAdsPlan();
    }
    protected void GridView7_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView7.PageIndex = e.NewPageIndex;
        FillAdsPlan();
    }


    protected void GridView6_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView6.PageIndex = e.NewPageIndex;
        FillAdsDetails();
    }
    protected void GridView6_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // AdsLinkButton drives the same toggle convention used by the user and property grids.
            LinkButton linkbutton = (LinkButton)e.Row.FindControl("AdsLinkButton");
            if (linkbutton.Text == "True" || linkbutton.Text == "true")
            {
                linkbutton.CommandName = "IsActiveF";
                e.Row.BackColor = Color.White;
            }
            else
            {
                linkbutton.CommandName = "IsActiveT";
                e.Row.BackColor = Color.Silver;
            }
        }
    }
    protected void GridView6_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "IsActiveF")
        {
            // Unlike the user and property grids, this grid has no detail command, so every
            // command path ends in the rebind below.
            AP.BlockAds(Convert.ToInt16(e.CommandArgument));

        }
        if (e.CommandName == "IsActiveT")
        {
            AP.UnBlockAds(Convert.ToInt16(e.CommandArgument));
        }

        FillAdsDetails();

    }
    protected void GridView6_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The ad id comes from the Label56 text in the row rather than from DataKeys. That text
        // must parse as a 16-bit integer.
        Label lblads = (Label)GridView6.Rows[e.RowIndex].FindControl("Label56");
        AP.adv_id = Convert.ToInt16(lblads.Text);
        AP.DeleteAds(AP);

        FillAdsDetails();
    }
    #endregion
    #endregion

    #region Location

    #region Country

    protected void Button7_Click(object sender, EventArgs e)
    {
        // Only the country name is sent. FillCountry then refreshes the country grid and all four
        // country drop-downs together.
        AP.countryname = TextBox39.Text;
        AP.InsertCountry(AP);
        FillCountry();
    }
    protected void GridView5_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView5.PageIndex = e.NewPageIndex;
        FillCountry();
    }
    protected void GridView5_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        AP.DeleteCountry(Convert.ToInt16(this.GridView5.DataKeys[e.RowIndex].Value));
        FillCountry();
    }

    #endregion

    #region State

    protected void Button6_Click(object sender, EventArgs e)
    {
        // The state is linked to its country by the country's display text in DropDownList1, not
        // by country_id.
        AP.countryname = DropDownList1.SelectedItem.Text;
        AP.statename = TextBox40.Text;
        AP.InsertState(AP);
        FillState();
    }
    protected void GridView8_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView8.PageIndex = e.NewPageIndex;
        FillState();
    }
    protected void GridView8_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        AP.DeleteState(Convert.ToInt16(this.GridView8.DataKeys[e.RowIndex].Value));
        FillState();
    }
    #endregion

    #region City
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        //Statename in city
        this.DropDownList3.DataSource = AP.GetStateByCountry(DropDownList2.SelectedItem.Text);
        this.DropDownList3.DataTextField = "statename";
        this.DropDownList3.DataValueField = "state_id";
        this.DropDownList3.DataBind();
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        AP.countryname = DropDownList2.SelectedItem.Text;
        // The city is saved with the country and state names, not their ids. If DropDownList3 has
        // no items, SelectedItem is null and this line throws.
        AP.statename = DropDownList3.SelectedItem.Text;
        AP.cityname = TextBox41.Text;
        AP.InsertCity(AP);
        FillCity();
    }
    protected void GridView9_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        AP.DeleteCity(Convert.ToInt16(this.GridView9.DataKeys[e.RowIndex].Value));
        FillCity();
    }
    protected void GridView9_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.GridView9.PageIndex = e.NewPageIndex;
        FillCity();
    }
    #endregion
    protected void Button3_Click(object sender, EventArgs e)
    {
        // The current password from TextBox42 must produce at least one row for the session's
        // admin name. Only then is AdminPassword overwritten with the new value from TextBox43
        // before the change call.
        AP.AdminUsername = Session["AdminUserName"].ToString();
        AP.AdminPassword = TextBox42.Text;
        if (AP.AdminLoginData(AP).Rows.Count > 0)
        {
            AP.AdminPassword = TextBox43.Text;
            AP.ChangePasswordAdmin(AP);
            // Both branches use the script key "showalert", and only one of them runs per request.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Password Successfully Changed');", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Enter Correct Password');", true);
        }

    }
    #endregion

    #region FeedBack
    protected void DLFeedback_ItemCommand(object source, DataListCommandEventArgs e)
    {
        if (e.CommandName == "Reply")
        {
            // The feedback id goes into Session so that sdbtn_Click, on a later postback from the
            // reply popup, can find the same feedback.
            AP.fbid = Convert.ToInt16(e.CommandArgument);
            Session["fbid"] = AP.fbid;
            Label lblname = (Label)e.Item.FindControl("lblname");
            Session["Uname"] = lblname.Text;
            FillReplybyFID();
            ModalPopupExtender4.Show();
        }

        // Deletion happens as soon as the command arrives, and the rebind below removes the item
        // from the list.
        if (e.CommandName == "Deletefmsg")
        {
            AP.fbid = Convert.ToInt16(e.CommandArgument);
            AP.DeleteFeedback(AP);
        }

        FillFeedBack();
    }
    protected void sdbtn_Click(object sender, EventArgs e)
    {
        string reply = sdmsg.Text;
        // The feedback row is fetched once per column. An empty result throws at Rows[0], and that
        // exception is not caught here.
        string fmsg = AP.GetFeedBackbyFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["fmsg"].ToString();
        string f_email = AP.GetFeedBackbyFID(Convert.ToInt16(Session["fbid"].ToString())).Rows[0]["email"].ToString();
        using (MailMessage mail = new MailMessage())
        {
            mail.From = new MailAddress("noreply@mail.example");
            // MailAddressCollection.Add throws FormatException when the stored email is not a
            // valid address, so no mail is sent.
            mail.To.Add(f_email);
            mail.Subject = "Your Password Details";
            // The stored feedback text is HTML-encoded because the body is sent as HTML.
            mail.Body = "Hi, <br/>Please check your FeedBack Details<br/><b>Your Feedback is:</b>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(fmsg) + "<br/><br/><b>Reply From PelsaVia is:</b>&nbsp;&nbsp;" + reply;
            mail.IsBodyHtml = true;
            using (SmtpClient _smtpClient = new SmtpClient())
            {
                // Host, port and SSL come from appSettings. A missing SmtpPort converts to 0,
                // which the Port setter rejects with an exception, and a missing SmtpSsl converts
                // to false.
                _smtpClient.Host = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"];
                _smtpClient.Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]);
                _smtpClient.Credentials = new System.Net.NetworkCredential("noreply@mail.example", "YOUR_SMTP_PASSWORD");
                _smtpClient.EnableSsl = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["SmtpSsl"]);
                // Send is synchronous. If it fails, the exception escapes before the success alert
                // is registered and before the reply box is cleared.
                _smtpClient.Send(mail);
            }
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Reply Successfully Send....');", true);
        sdmsg.Text = "";
    }
    #endregion

    protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This is the first step of a cascade from country to state to city. DropDownList6 is not
        // reset here, so it keeps its earlier cities until a state is chosen.
        this.DropDownList5.DataSource = AP.GetStateByCountry(DropDownList4.SelectedItem.Text);
        this.DropDownList5.DataTextField = "statename";
        this.DropDownList5.DataValueField = "state_id";
        this.DropDownList5.DataBind();
        ListItem item = new ListItem();
        item.Text = "Select State";
        item.Value = "0";
        this.DropDownList5.Items.Insert(0, item);
    }
    protected void DropDownList5_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cities are filtered by the selected state's name. The "Select City" prompt is inserted
        // after binding so that it comes first.
        this.DropDownList6.DataSource = AP.GetCitiesbyState(DropDownList5.SelectedItem.Text);
        this.DropDownList6.DataTextField = "cityname";
        this.DropDownList6.DataValueField = "city_id";
        this.DropDownList6.DataBind();
        ListItem item = new ListItem();
        item.Text = "Select City";
        item.Value = "0";
        this.DropDownList6.Items.Insert(0, item);
    }
    protected void GridView10_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView10.PageIndex = e.NewPageIndex;
        FillAgents();
    }

    #region Agent Details
    private void FillAgents()
    {
        GridView10.DataSource = AP.GetAgents();
        GridView10.DataBind();
    }
    protected void GridView10_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The agent key comes from DataKeys for the row's position on the current page.
        AP.agentid = Convert.ToInt16(GridView10.DataKeys[e.RowIndex].Value);
        AP.DeleteAgent(AP);
        FillAgents();
    }
    #endregion
    protected void Button4_Click1(object sender, EventArgs e)
    {
        // Each of the three lists must hold a real choice, which rules out both the inserted
        // prompt texts and empty text. Otherwise the country, state and city alert is shown.
        if (DropDownList4.SelectedItem.Text != "Select Country" && DropDownList4.SelectedItem.Text != "" && DropDownList5.SelectedItem.Text != "Select State" && DropDownList5.SelectedItem.Text != "" && DropDownList6.SelectedItem.Text != "Select City" && DropDownList6.SelectedItem.Text != "")
        {
            // The extension is lowercased before the comparison, so ".JPG" passes. A missing file
            // or any other extension shows the upload alert and saves nothing.
            if (FileUpload2.HasFile && Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif" }, System.IO.Path.GetExtension(FileUpload2.FileName).ToLower()) >= 0)
            {
                AP.a_name = TextBox45.Text;
                AP.a_city = DropDownList6.SelectedItem.Text;
                AP.a_state = DropDownList5.SelectedItem.Text;
                AP.a_country = DropDownList4.SelectedItem.Text;
                AP.a_mobile = TextBox46.Text;
                AP.a_email = TextBox47.Text;
               // A new GUID prefix stops uploads that share a file name from overwriting each
               // other. For example, "a.png" becomes a 36-character GUID followed by "a.png".
               // Path.GetFileName drops any client-side directory.
               string uniname= Guid.NewGuid()+System.IO.Path.GetFileName(FileUpload2.PostedFile.FileName);
                // The file is saved under images/user relative to this page, and the same relative
                // path is stored on the agent record.
                FileUpload2.SaveAs(Server.MapPath("../images/user/" + uniname));
                AP.a_image = "../images/user/" + uniname;
                AP.InsertAgents(AP);
                FillAgents();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload Agent Image');", true);
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Select Proper Country,State,City');", true);
        }
    }
}
