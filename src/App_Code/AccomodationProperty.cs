/*
 * Gives the admin back office its database access. Each public method runs one parameterized SQL
 * statement through Query. Reads return their rows as a DataTable; updates, inserts and deletes
 * discard the empty result. Methods that take an AccomodationProperty read their values from that
 * argument, not from this, so callers set its public fields first; the login page passes the same
 * object as both. The only state between calls is those fields, and each call opens and closes its
 * own connection.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

// The admin pages' data: every list and action of the back office, on MariaDB.
public class AccomodationProperty
{
    /// <summary>
    /// Fields are read only by the methods whose statements name them, so the rest can stay unset
    /// (null for strings).
    /// </summary>
    public string property_type, category_name, plan_name, countryname, statename, cityname;
    public string AdminUsername, AdminPassword;
    public string a_name, a_city, a_state, a_country, a_mobile, a_email, a_image;
    /// <summary>
    /// Ids are 0 until set, so an update or delete sent without setting one only reaches a row
    /// whose id is 0.
    /// </summary>
    public int pcategory_id, plan_id, adv_id, fbid, agentid;
    /// <summary>
    /// These are bound as doubles, so a value such as 45.5 is sent as a number, not as text.
    /// </summary>
    public double plan_amount, plan_validity;

    // Runs one statement; its values go in as @p0, @p1, ...
    private DataTable Query(string sql, params object[] values)
    {
        // The connection lives only for this call. Disposing it at the end of the using block
        // closes it, even when Fill throws.
        using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["PropertyDB"].ConnectionString))
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            // Values bind by position, so the argument order must match the numbering in sql. For
            // InsertAdsPlan, plan_name, plan_amount and plan_validity become @p0, @p1 and @p2.
            for (int i = 0; i < values.Length; i++)
            {
                // AddWithValue takes each parameter's type from the value's runtime type, so ints,
                // doubles and strings keep their kind.
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            DataTable dt = new DataTable();
            // Fill opens the closed connection and runs the command. UPDATE, INSERT and DELETE
            // return no result set, so the table stays empty and the void callers drop it.
            new MySqlDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }

    public DataTable GetAllUserList()
    {
        // Only the columns the user list shows; GetUserDetail returns every column of one user.
        return Query("SELECT user_id, firstname, lastname, email, is_active FROM users");
    }

    public DataTable GetUserDetail(int userid)
    {
        // An id that matches no user gives an empty table, not an error.
        return Query("SELECT * FROM users WHERE user_id = @p0", userid);
    }

    public void BlockUser(int userid)
    {
        // Blocking only flips is_active and the row stays, so UnBlockUser can restore it.
        Query("UPDATE users SET is_active = FALSE WHERE user_id = @p0", userid);
    }

    public void UnBlockUser(int userid)
    {
        Query("UPDATE users SET is_active = TRUE WHERE user_id = @p0", userid);
    }

    public DataTable GetPropertyType()
    {
        return Query("SELECT ptype_id, property_type FROM property_type");
    }

    public DataTable GetPropertyCategory()
    {
        return Query("SELECT * FROM property_category");
    }

    public void InsertPropertyCategory(AccomodationProperty ap)
    {
        Query("INSERT INTO property_category (property_type, category_name) VALUES (@p0, @p1)", ap.property_type, ap.category_name);
    }

    public void UpdatePropertyCategory(AccomodationProperty ap)
    {
        // @p2 selects the row; both text columns are overwritten, so unchanged values must be
        // passed again.
        Query("UPDATE property_category SET property_type = @p0, category_name = @p1 WHERE pcategory_id = @p2", ap.property_type, ap.category_name, ap.pcategory_id);
    }

    public void DeletePropertyCategory(int pcategoryid)
    {
        Query("DELETE FROM property_category WHERE pcategory_id = @p0", pcategoryid);
    }

    public DataTable GetPropertyInfo()
    {
        return Query("SELECT property_id, title, category_name, cityname, price, is_active FROM property");
    }

    public DataTable GetPropertyDetails(int propertyid)
    {
        return Query("SELECT * FROM property WHERE property_id = @p0", propertyid);
    }

    public void BlockProperty(int propertyid)
    {
        Query("UPDATE property SET is_active = FALSE WHERE property_id = @p0", propertyid);
    }

    public void UnBlockProperty(int propertyid)
    {
        Query("UPDATE property SET is_active = TRUE WHERE property_id = @p0", propertyid);
    }

    public DataTable GetAdsPlan()
    {
        return Query("SELECT * FROM ads_plan");
    }

    public void InsertAdsPlan(AccomodationProperty ap)
    {
        Query("INSERT INTO ads_plan (plan_name, plan_amount, plan_validity) VALUES (@p0, @p1, @p2)", ap.plan_name, ap.plan_amount, ap.plan_validity);
    }

    public void UpdateAdsPlan(AccomodationProperty ap)
    {
        // plan_id is @p3 and picks the row. Name, amount and validity are all replaced.
        Query("UPDATE ads_plan SET plan_name = @p0, plan_amount = @p1, plan_validity = @p2 WHERE plan_id = @p3", ap.plan_name, ap.plan_amount, ap.plan_validity, ap.plan_id);
    }

    public void DeleteAdsPlan(int planid)
    {
        Query("DELETE FROM ads_plan WHERE plan_id = @p0", planid);
    }

    public DataTable GetAdsDetails()
    {
        return Query("SELECT * FROM ads");
    }

    public void BlockAds(int advid)
    {
        Query("UPDATE ads SET is_active = FALSE WHERE adv_id = @p0", advid);
    }

    public void UnBlockAds(int advid)
    {
        Query("UPDATE ads SET is_active = TRUE WHERE adv_id = @p0", advid);
    }

    public void DeleteAds(AccomodationProperty ap)
    {
        // Unlike BlockAds, the id comes from ap.adv_id, so that field must be set first.
        Query("DELETE FROM ads WHERE adv_id = @p0", ap.adv_id);
    }

    public DataTable GetCountries()
    {
        return Query("SELECT * FROM country");
    }

    public void InsertCountry(AccomodationProperty ap)
    {
        Query("INSERT INTO country (countryname) VALUES (@p0)", ap.countryname);
    }

    public void DeleteCountry(int countryid)
    {
        Query("DELETE FROM country WHERE country_id = @p0", countryid);
    }

    public DataTable GetStates()
    {
        return Query("SELECT * FROM state");
    }

    public DataTable GetStateByCountry(string country)
    {
        // States are tied to a country by its name, not an id: a row matches when its countryname
        // equals the text passed.
        return Query("SELECT * FROM state WHERE countryname = @p0", country);
    }

    public void InsertState(AccomodationProperty ap)
    {
        // The country is stored as name text, which is what GetStateByCountry filters on.
        Query("INSERT INTO state (countryname, statename) VALUES (@p0, @p1)", ap.countryname, ap.statename);
    }

    public void DeleteState(int stateid)
    {
        Query("DELETE FROM state WHERE state_id = @p0", stateid);
    }

    public DataTable GetCities()
    {
        return Query("SELECT * FROM city");
    }

    public DataTable GetCitiesbyState(string state)
    {
        // Cities are matched on the state's name text, as states are on the country's.
        return Query("SELECT * FROM city WHERE statename = @p0", state);
    }

    public void InsertCity(AccomodationProperty ap)
    {
        Query("INSERT INTO city (countryname, statename, cityname) VALUES (@p0, @p1, @p2)", ap.countryname, ap.statename, ap.cityname);
    }

    public void DeleteCity(int cityid)
    {
        Query("DELETE FROM city WHERE city_id = @p0", cityid);
    }

    public DataTable GetFeedback()
    {
        return Query("SELECT * FROM feedback");
    }

    // The registered user who wrote the feedback: no row for a guest's.
    public DataTable GetReplyByFID(int fbid)
    {
        return Query("SELECT u.profile_image, u.firstname, u.lastname FROM feedback f JOIN users u ON u.user_id = f.user_id WHERE f.fbid = @p0", fbid);
    }

    public DataTable GetFeedBackbyFID(int fbid)
    {
        return Query("SELECT * FROM feedback WHERE fbid = @p0", fbid);
    }

    public void DeleteFeedback(AccomodationProperty ap)
    {
        // The row to delete is chosen by ap.fbid, which must be set beforehand.
        Query("DELETE FROM feedback WHERE fbid = @p0", ap.fbid);
    }

    public DataTable AdminLoginData(AccomodationProperty ap)
    {
        // The login page treats any returned row as a correct sign-in and no row as a wrong name
        // or password.
        return Query("SELECT * FROM admin WHERE username = @p0 AND password = @p1", ap.AdminUsername, ap.AdminPassword);
    }

    public void ChangePasswordAdmin(AccomodationProperty ap)
    {
        // The new password is read from AdminPassword and the row is chosen by AdminUsername, so
        // both must be set.
        Query("UPDATE admin SET password = @p0 WHERE username = @p1", ap.AdminPassword, ap.AdminUsername);
    }

    public DataTable GetAgents()
    {
        return Query("SELECT * FROM agents");
    }

    public void InsertAgents(AccomodationProperty ap)
    {
        // Seven values bind in column order, from @p0 a_name to @p6 a_image. a_image stores
        // whatever text the caller put there.
        Query("INSERT INTO agents (a_name, a_city, a_state, a_country, a_mobile, a_email, a_image) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", ap.a_name, ap.a_city, ap.a_state, ap.a_country, ap.a_mobile, ap.a_email, ap.a_image);
    }

    public void DeleteAgent(AccomodationProperty ap)
    {
        // The agent is chosen by ap.agentid, set by the caller.
        Query("DELETE FROM agents WHERE agentid = @p0", ap.agentid);
    }
}
