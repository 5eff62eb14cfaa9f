/*
 * Tests the admin pages end to end over HTTP through Site. Each result is checked in the returned
 * HTML and, through Site.Db, in the database rows. Every test starts with a page load, then clicks
 * grid links or posts form fields in the order a browser would. Each step builds on the page the
 * previous step returned. The asserted values assume the seeded rows are present.
 */
using Xunit;

// One test a job of the admin page, run against the site that start.sh serves.
public class AdminPageTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test has its own Site, with no cookie or
    /// page left from another test.
    /// </summary>
    readonly Site site = new Site();

    [Fact]
    public async Task SignInOpensTheAdminPageWithEveryList()
    {
        await site.Open("Login.aspx");
        // A wrong password must bring back the alert script instead of a redirect. The next post
        // follows the redirect to the admin page.
        await site.Post("TextBox1", "admin", "TextBox2", "wrong", "Button1", "Sign in");
        Assert.Contains("alert('Enter Correct User Name and Password')", site.Page);
        await site.Post("TextBox1", "admin", "TextBox2", "admin123", "Button1", "Sign in");
        // One seeded value from each list, so any list that fails to bind makes this test fail.
        foreach (var seed in new[] { "asha@mail.example", ">Residential</option>", "Apartment", "Corner office", "Premium", "Garage for sale",
            ">Borduria</option>", "Highlands", "Szohod", "Gil Hart", "How do I list a house?" })
            Assert.Contains(seed, site.Page);
    }

    [Fact]
    public async Task UsersAreBlockedAndUnblocked()
    {
        await site.Open();
        // By the assertion below, clicking a row's True link sets is_active to 0 and False sets it
        // to 1.
        await site.Click("asha@mail.example", "True");
        await site.Click("ben@mail.example", "False");
        // Ordered by user_id, the result is user 1's flag then user 2's, so "0,1" means the first
        // is blocked.
        Assert.Equal("0,1", Site.Db("SELECT GROUP_CONCAT(is_active ORDER BY user_id) FROM users WHERE user_id IN (1, 2)"));
        // Row styles must follow the new flags: Silver for the blocked row, White for the active
        // one.
        Assert.Contains("Silver", site.Row("asha@mail.example"));
        Assert.Contains("White", site.Row("ben@mail.example"));
    }

    [Fact]
    public async Task UserDetailsShowInTheirPopupUntilTheNextPostBack()
    {
        await site.Open();
        await site.Click("cara@mail.example", "More");
        Assert.Contains("5550103", site.Page);
        // Paging the grid is another post-back, and the details popup must be gone from that
        // response.
        await site.Click("Page$2", "2");
        Assert.Contains("fay@mail.example", site.Page);
        Assert.DoesNotContain("5550103", site.Page);
    }

    [Fact]
    public async Task ListingsAreBlockedUnblockedAndDetailed()
    {
        await site.Open();
        await site.Click("Two-room flat", "True");
        await site.Click("Corner office", "False");
        // This table holds exactly the two clicked listings, so "0,1" means the first is blocked
        // and the second active.
        Assert.Equal("0,1", Site.Db("SELECT GROUP_CONCAT(is_active ORDER BY property_id) FROM property"));
        await site.Click("Corner office", "More");
        Assert.Contains("Open plan, parking.", site.Page);
    }

    [Fact]
    public async Task AdsAreBlockedUnblockedAndDeleted()
    {
        await site.Open();
        await site.Click("Flat for rent", "True");
        await site.Click("Office to let", "False");
        await site.Click("Garage for sale", "Delete");
        // Reads as ad 1 blocked and ad 2 active, with no other row left after the delete.
        Assert.Equal("1:0,2:1", Site.Db("SELECT GROUP_CONCAT(adv_id, ':', is_active ORDER BY adv_id) FROM ads"));
        Assert.DoesNotContain("Garage for sale", site.Page);
    }

    [Fact]
    public async Task CategoriesAreAddedEditedAndDeleted()
    {
        await site.Open();
        // drpPtype posts the type's value. The stored text checked below shows that value 1 is
        // saved as Residential.
        await site.Post("drpPtype", "2", "txtPCategory", "Warehouse", "btnPCategory", "Add category");
        await site.Post("drpPtype", "1", "txtPCategory", "Cottage", "btnPCategory", "Add category");
        await site.Click("Warehouse", "Edit");
        // Edit must preselect the category's own type. Warehouse was added with 2, so option 2 is
        // selected in the row holding TextBox15.
        Assert.Contains("selected=\"selected\" value=\"2\">Commercial</option>", site.Row("$TextBox15"));
        // Site.Name finds the grid's full posted names for the editing controls.
        await site.Click("$TextBox15", "Update", site.Name("drpPtype"), "1", site.Name("TextBox15"), "Storehouse");
        await site.Click("Cottage", "Edit");
        // Cancel must drop the typed text: Cottage never becomes Shed, and is then deleted.
        await site.Click("$TextBox15", "Cancel", site.Name("TextBox15"), "Shed");
        await site.Click("Cottage", "Delete");
        // The filter > 2 leaves out the seeded categories, so only the one added row that survives
        // is seen.
        Assert.Equal("Residential:Storehouse", Site.Db("SELECT GROUP_CONCAT(property_type, ':', category_name) FROM property_category WHERE pcategory_id > 2"));
        Assert.DoesNotContain("<td>Cottage</td>", site.Page);
    }

    [Fact]
    public async Task AdPlansAreAddedEditedAndDeleted()
    {
        await site.Open();
        await site.Post("TextBox33", "Gold", "TextBox35", "40", "TextBox36", "120", "Button2", "Add plan");
        await site.Post("TextBox33", "Bronze", "TextBox35", "5", "TextBox36", "15", "Button2", "Add plan");
        await site.Click("Gold", "Edit");
        // Update reads TextBox38, TextBox37 and TextBox34 as name, amount and validity, which
        // differ from the add form's boxes.
        await site.Click("$TextBox38", "Update", site.Name("TextBox38"), "Gold Plus", site.Name("TextBox37"), "45.5", site.Name("TextBox34"), "150");
        await site.Click("Bronze", "Edit");
        await site.Click("$TextBox38", "Cancel", site.Name("TextBox38"), "Tin");
        await site.Click("Bronze", "Delete");
        // 45.5 must come back as 45.5, so the amount is not rounded on its way to the table.
        Assert.Equal("Gold Plus:45.5:150", Site.Db("SELECT GROUP_CONCAT(plan_name, ':', plan_amount, ':', plan_validity) FROM ads_plan WHERE plan_id > 2"));
        Assert.DoesNotContain("<td>Bronze</td>", site.Page);
    }

    [Fact]
    public async Task CountriesAreAddedToTheListsAndDeleted()
    {
        await site.Open();
        await site.Post("TextBox39", "Carpania", "Button7", "Add country");
        // A new country must appear in the state, city and agent country lists, as the later tests
        // use them.
        Assert.Equal(3, new[] { "DropDownList1", "DropDownList2", "DropDownList4" }.Count(d => site.Select(d).Contains(">Carpania</option>")));
        await site.Click("Carpania", "Delete");
        // ExecuteScalar returns COUNT(*) as a long, so 0L is needed for Assert.Equal to match.
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM country WHERE countryname = 'Carpania'"));
    }

    [Fact]
    public async Task StatesAreAddedUnderTheirCountryAndDeleted()
    {
        await site.Open();
        // The list posts country id 2, but the state stores the country's name, as the query below
        // checks.
        await site.Post("DropDownList1", "2", "TextBox40", "Lowlands", "Button6", "Add state");
        Assert.Equal("Borduria", Site.Db("SELECT countryname FROM state WHERE statename = 'Lowlands'"));
        await site.Click("Lowlands", "Delete");
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM state WHERE statename = 'Lowlands'"));
    }

    [Fact]
    public async Task CitiesAreAddedUnderTheChosenCountrysStateAndDeleted()
    {
        await site.Open();
        // Setting __EVENTTARGET to the list makes this post act as its automatic post-back, which
        // refills the state list for country 2.
        await site.Post("__EVENTTARGET", "DropDownList2", "DropDownList2", "2");
        // The state list must hold exactly the one state of the chosen country.
        Assert.Matches("id=\"DropDownList3\">\\s*<option value=\"3\">Highlands</option>\\s*</select>", site.Page);
        await site.Post("DropDownList2", "2", "DropDownList3", "3", "TextBox41", "Dolni", "Button5", "Add city");
        Assert.Equal("Borduria:Highlands", Site.Db("SELECT CONCAT(countryname, ':', statename) FROM city WHERE cityname = 'Dolni'"));
        await site.Click("Dolni", "Delete");
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM city WHERE cityname = 'Dolni'"));
    }

    // Chooses Borduria, then Highlands, as a user does: each choice posts back and fills the next list.
    async Task ChooseAgentPlace()
    {
        await site.Open();
        await site.Post("__EVENTTARGET", "DropDownList4", "DropDownList4", "2");
        // The state list must show its placeholder and the one state. The next post resends the
        // country, and the city list is then checked the same way.
        Assert.Matches(">Select State</option>\\s*<option value=\"3\">Highlands</option>\\s*</select>", site.Select("DropDownList5"));
        await site.Post("__EVENTTARGET", "DropDownList5", "DropDownList4", "2", "DropDownList5", "3");
        Assert.Matches(">Select City</option>\\s*<option value=\"3\">Szohod</option>\\s*</select>", site.Select("DropDownList6"));
    }

    [Fact]
    public async Task AgentsAreAddedWithTheirImageAndDeleted()
    {
        await ChooseAgentPlace();
        var form = site.Form("DropDownList4", "2", "DropDownList5", "3", "DropDownList6", "3", "TextBox45", "Ida Kos", "TextBox46", "5550301", "TextBox47", "ida@mail.example", "Button4", "Add agent");
        // The file part is added after the fields, so the post is multipart with the image under
        // FileUpload2's name.
        form.Add(new ByteArrayContent(File.ReadAllBytes(Site.Root + "src/images/guests.png")), "FileUpload2", "ida.png");
        await site.Send(form);
        var image = (string)Site.Db("SELECT a_image FROM agents WHERE a_name = 'Ida Kos' AND a_city = 'Szohod' AND a_state = 'Highlands' AND a_country = 'Borduria'");
        // The stored path is relative to the Admin folder and ends with the uploaded file name.
        // Substring(3) drops the leading ../ to find the file under src.
        Assert.Matches("^\\.\\./images/user/.+ida\\.png$", image);
        Assert.True(File.Exists(Site.Root + "src/" + image.Substring(3)));
        Assert.Contains(image, site.Row("Ida Kos"));
        await site.Click("Ida Kos", "Delete");
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM agents WHERE a_name = 'Ida Kos'"));
    }

    [Fact]
    public async Task AnAgentNeedsAPlaceAndAnImage()
    {
        await site.Open();
        // With no place chosen, the agent is refused with the place alert.
        await site.Post("TextBox45", "No Place", "Button4", "Add agent");
        Assert.Contains("alert('Please Select Proper Country,State,City')", site.Page);
        await ChooseAgentPlace();
        await site.Post("DropDownList4", "2", "DropDownList5", "3", "DropDownList6", "3", "TextBox45", "No Image", "Button4", "Add agent");
        Assert.Contains("alert('Please Upload Agent Image')", site.Page);
        var form = site.Form("DropDownList4", "2", "DropDownList5", "3", "DropDownList6", "3", "TextBox45", "No Script", "Button4", "Add agent");
        // A non-image file named .aspx must be refused with the same alert as no file at all.
        form.Add(new StringContent("<%@ Page %>"), "FileUpload2", "page.aspx");
        await site.Send(form);
        Assert.Contains("alert('Please Upload Agent Image')", site.Page);
        // None of the three refused agents, whose names all start with "No ", may reach the table.
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM agents WHERE a_name LIKE 'No %'"));
    }

    [Fact]
    public async Task FeedbackRepliesAreMailedToRegisteredUsersAndGuests()
    {
        await site.Open();
        await site.Click("The search is slow.", "Reply");
        // A registered writer's own image and name must show, while the guest's reply shows the
        // generic guest image.
        Assert.Contains("src=\"../images/user/user1.png\"", site.Page);
        Assert.Contains(">Asha Rao</span>", site.Page);
        await site.Post("sdmsg", "We are on it.", "sdbtn", "Send reply");
        Assert.Contains("alert('Reply Successfully Send....')", site.Page);
        await site.Click("How do I list a house?", "Reply");
        Assert.Contains("src=\"../images/guests.png\"", site.Page);
        Assert.Contains(">Guest Visitor</span>", site.Page);
        await site.Post("sdmsg", "Use the Post button.", "sdbtn", "Send reply");
        var mail = File.ReadAllText(Site.Root + "run/mail.log");
        // Each mail must name its recipient, then the feedback text, then the reply, in that
        // order; [\s\S]* spans line breaks.
        Assert.Matches("To: asha@mail.example[\\s\\S]*The search is slow\\.[\\s\\S]*We are on it\\.", mail);
        Assert.Matches("To: guest@mail.example[\\s\\S]*How do I list a house\\?[\\s\\S]*Use the Post button\\.", mail);
    }

    [Fact]
    public async Task FeedbackIsDeleted()
    {
        await site.Open();
        await site.Click("Please remove my note.", "Delete");
        Assert.DoesNotContain("Please remove my note.", site.Page);
        Assert.Equal(0L, Site.Db("SELECT COUNT(*) FROM feedback WHERE fbid = 3"));
    }

    [Fact]
    public async Task TheAdminPasswordChangesOnlyWithTheOldOne()
    {
        await site.Open("Login.aspx");
        await site.Post("TextBox1", "admin", "TextBox2", "admin123", "Button1", "Sign in");
        // The old password goes in TextBox42 and the new one in TextBox43. A wrong old one must
        // leave the row unchanged and show the alert.
        await site.Post("TextBox42", "wrong", "TextBox43", "s3cret", "Button3", "Change password");
        Assert.Contains("alert('Enter Correct Password')", site.Page);
        await site.Post("TextBox42", "admin123", "TextBox43", "s3cret", "Button3", "Change password");
        Assert.Equal("s3cret", Site.Db("SELECT password FROM admin"));
        // The third change puts back the first password and must show the success alert.
        await site.Post("TextBox42", "s3cret", "TextBox43", "admin123", "Button3", "Change password");
        Assert.Contains("alert('Password Successfully Changed')", site.Page);
    }
}
