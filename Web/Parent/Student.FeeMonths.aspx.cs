/*
 * Builds the list of payment periods a parent can choose for a student's fees, using one
 * stored-procedure call made through a service client. That call returns the remaining month count
 * and the fee layout for the student held in session, and the page turns them into a dropdown of
 * cumulative periods. GetFeeRemainingMonth reads the session values AdmissionID and STUFY, the
 * rbRegular/rbTransport radio state and the TList member. It writes the class member Months and
 * sets ddlSelMonth, btnProPay and lblMessage. Each period item's value is a month count from the
 * first period offered, a partial-fee item's value is "Partial", and a value "0" item means
 * nothing is payable. RemoveSpecialCharacters is a separate static helper that cuts a string down
 * to a small ASCII character set.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Security.Cryptography;
using System.Text;
using System.Web.Configuration;
using System.Collections.Generic;
using System.Net.Mail;
    

   
public partial class parent_student : System.Web.UI.Page
{

    /// <summary>
    /// Fills ddlSelMonth from the first row of the USP_Parent result and reads no other row. Any
    /// failure inside goes to the catch, an empty result table included. In that case the dropdown
    /// keeps the items it had before and lblMessage shows the exception text.
    /// </summary>
    private void GetFeeRemainingMonth()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            // The Hashtable holds named parameters that go to GetTable together with the procedure
            // name. Each key is added once, so Hashtable.Add never meets a duplicate here.
            Hashtable HshIn = new Hashtable();
            HshIn.Add("Identity", "GetFeeRemainingMonth");
            // Session values go in as plain objects with no checks. A missing session key adds a
            // null value, which Hashtable.Add accepts.
            HshIn.Add("AdmissionID", Session["AdmissionID"]);
            HshIn.Add("FY", Session["STUFY"]);
            // FeeType is sent only when one of the two radio buttons is checked, and with neither
            // checked the key is left out. If both report checked, rbRegular wins because it is
            // tested first.
            if (rbRegular.Checked == true)
            {
                HshIn.Add("FeeType", "Regular");
            }
            else if (rbTransport.Checked == true)
            {
                HshIn.Add("FeeType", "Transport");
            }

            // MonthIDs is added only for a TList that is neither null nor empty, so the service
            // sees those two cases the same way.
            if ((TList != null) && (TList != ""))
            {
                HshIn.Add("MonthIDs", TList);
            }

            DataTable dt = new DataTable();
            // The empty DataTable created on the line above is replaced by the table that GetTable
            // returns.
            dt = sc.GetTable("USP_Parent", HshIn);
            List<ListItem> listItems = new List<ListItem>();
            // Row 0 must exist, because with no rows Rows[0] throws and control jumps to the
            // catch. A DBNull Months also makes Convert.ToInt32 throw. Months is a class member,
            // so the value set here stays visible to the rest of the page even if a later step in
            // this method fails.
            Months = Convert.ToInt32(dt.Rows[0]["Months"]);
            string BranchType = dt.Rows[0]["BranchType"].ToString();
            string FeeType = dt.Rows[0]["FeeType"].ToString();

            // PartialFee goes through ToString before the conversion, so a DBNull becomes an empty
            // string and Convert.ToInt32 throws FormatException. Any positive value puts "Partial
            // Fee" first in the list, ahead of every period item.
            if ((Convert.ToInt32(dt.Rows[0]["PartialFee"].ToString()) > 0))
            {
                listItems.Add(new ListItem
                {
                    Text = "Partial Fee",
                    Value = "Partial",

                });
                // The button is enabled here for a partial fee. The Any check after the branches
                // would also enable it, because "Partial" is not "0".
                btnProPay.Enabled = true;
            }



            // DataTable column lookup falls back to a case-insensitive match, so "Feetype" reads
            // the same FeeType column as above. Only an exact "Q" takes the quarterly branch. Any
            // other value, an empty one included, gets the monthly list below.
            if ((dt.Rows[0]["Feetype"].ToString() == "Q"))
            {
                // Both arms of this test add the same quarter items for each Months value, so the
                // branch type does not change what the dropdown shows.
                if (Branchtype == "School")
                {
                    // Quarter values are cumulative month counts. With Months 12 the four choices
                    // are 3, 6, 9 and 12, so picking "Up to 3rd Quarter" sends 9.
                    if (Months == 12)
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "1st Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 2nd Quarter",
                            Value = "6",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 3rd Quarter",
                            Value = "9",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Full",
                            Value = "12",

                        });
                    }

                    else if (Months == 9)
                    {
                        // With 9 months left, the labels start at the 2nd quarter while the values
                        // still begin at 3. "Up to 4th Quarter" therefore sends 9, the count of
                        // the months that remain.
                        listItems.Add(new ListItem
                        {
                            Text = "2nd Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 3rd Quarter",
                            Value = "6",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 4th Quarter",
                            Value = "9",

                        });
                    }
                    else if (Months == 6)
                    {
                        // With 6 months left there are two choices: 3 for the 3rd quarter alone, 6
                        // through the 4th.
                        listItems.Add(new ListItem
                        {
                            Text = "3rd Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 4th Quarter",
                            Value = "6",

                        });
                    }

                    else if (Months == 3)
                    {
                        // With one quarter left, the single item covers the 4th quarter and has
                        // value 3.
                        listItems.Add(new ListItem
                        {
                            Text = "4th Quarter",
                            Value = "3",

                        });
                    }

                    else
                    {
                        // Any Months that is not 3, 6, 9 or 12 lands here, for example 0 or 7. The
                        // item has value 0 and this branch does not touch btnProPay. The button
                        // therefore keeps the state the Partial check or an earlier request left,
                        // and the final Any check turns it on only if a Partial item exists.
                        listItems.Add(new ListItem
                        {
                            Text = "No Regular Fee",
                            Value = "0",

                        });
                    }
                }

                else
                {

                    // Same Months-to-quarter mapping as the School arm above, with the same labels
                    // and values.
                    if (Months == 12)
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "1st Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 2nd Quarter",
                            Value = "6",

                        });
                        listItems.Add(new ListItem
                       {
                           Text = "Up to 3rd Quarter",
                           Value = "9",

                       });
                        listItems.Add(new ListItem
                       {
                           Text = "Full",
                           Value = "12",

                       });
                    }

                    else if (Months == 9)
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "2nd Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 3rd Quarter",
                            Value = "6",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 4th Quarter",
                            Value = "9",

                        });
                    }
                    else if (Months == 6)
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "3rd Quarter",
                            Value = "3",

                        });
                        listItems.Add(new ListItem
                        {
                            Text = "Up to 4th Quarter",
                            Value = "6",

                        });
                    }

                    else if (Months == 3)
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "4th Quarter",
                            Value = "3",

                        });
                    }

                    else
                    {
                        listItems.Add(new ListItem
                        {
                            Text = "No Regular Fee",
                            Value = "0",

                        });
                    }
                }
            }
            else
            {
                // The monthly list treats the year as running April to March. Months n starts at
                // month (13 - n) of that year and adds n items with values 1 to n. Each label runs
                // from that start month to the month reached after that many months. Example:
                // Months 7 gives 13 - 7 = 6, the 6th month from April, which is Sep, so the items
                // run "Sep" (1) to "Sep-Mar" (7).
                if (Months == 12)
                {
                    // The value is the number of months this choice pays, so "Apr-Jun" covers
                    // three months and sends 3.
                    listItems.Add(new ListItem
                    {
                        Text = "Apr",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-May",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Jun",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Jul",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Aug",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Sep",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Oct",
                        Value = "7",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Nov",
                        Value = "8",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Dec",
                        Value = "9",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Jan",
                        Value = "10",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Feb",
                        Value = "11",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Apr-Mar",
                        Value = "12",

                    });
                }

                else if (Months == 11)
                {

                    // Months 11 starts at May, and the last item "May-Mar" has value 11, matching
                    // the months left.
                    listItems.Add(new ListItem
                    {
                        Text = "May",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Jun",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Jul",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Aug",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Sep",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Oct",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Nov",
                        Value = "7",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Dec",
                        Value = "8",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Jan",
                        Value = "9",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Feb",
                        Value = "10",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "May-Mar",
                        Value = "11",

                    });
                }

                else if (Months == 10)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Jun",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Jul",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Aug",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Sep",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Oct",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Nov",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Dec",
                        Value = "7",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Jan",
                        Value = "8",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Feb",
                        Value = "9",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jun-Mar",
                        Value = "10",

                    });
                }
                else if (Months == 9)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Jul",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Aug",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Sep",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Oct",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Nov",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Dec",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Jan",
                        Value = "7",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Feb",
                        Value = "8",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jul-Mar",
                        Value = "9",

                    });
                }
                else if (Months == 8)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Aug",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Sep",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Oct",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Nov",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Dec",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Jan",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Feb",
                        Value = "7",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Aug-Mar",
                        Value = "8",

                    });
                }
                else if (Months == 7)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Sep",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Oct",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Nov",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Dec",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Jan",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Feb",
                        Value = "6",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Sep-Mar",
                        Value = "7",

                    });
                }


                else if (Months == 6)
                {

                    // Months 6 starts at Oct, halfway through the April–March year, and offers 1
                    // to 6 months.
                    listItems.Add(new ListItem
                    {
                        Text = "Oct",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Oct-Nov",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Oct-Dec",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Oct-Jan",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Oct-Feb",
                        Value = "5",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Oct-Mar",
                        Value = "6",

                    });
                }

                else if (Months == 5)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Nov",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Nov-Dec",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Nov-Jan",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Nov-Feb",
                        Value = "4",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Nov-Mar",
                        Value = "5",

                    });
                }
                else if (Months == 4)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Dec",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Dec-Jan",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Dec-Feb",
                        Value = "3",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Dec-Mar",
                        Value = "4",

                    });
                }
                else if (Months == 3)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Jan",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jan-Feb",
                        Value = "2",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Jan-Mar",
                        Value = "3",

                    });
                }
                else if (Months == 2)
                {

                    listItems.Add(new ListItem
                    {
                        Text = "Feb",
                        Value = "1",

                    });
                    listItems.Add(new ListItem
                    {
                        Text = "Feb-Mar",
                        Value = "2",

                    });
                }
                else if (Months == 1)
                {

                    // A single remaining month is March, the last month of the April–March year.
                    listItems.Add(new ListItem
                    {
                        Text = "Mar",
                        Value = "1",

                    });

                }
                else
                {
                    // Months outside 1..12, such as 0 or a negative count, gives a lone "No Fee"
                    // item with value 0.
                    listItems.Add(new ListItem
                    {
                        Text = "No Fee",
                        Value = "0",

                    });
                    // This disable is undone by the Any check below when a Partial Fee item was
                    // added earlier, since that item's value is not "0".
                    btnProPay.Enabled = false;
                }

            }

            // This check runs after every branch has added its items. A list that holds any entry
            // other than a Value "0" one enables the button here.
            if (listItems.Any(li => li.Value != "0"))
            {
                btnProPay.Enabled = true;
            }

            // Items are bound by property name: Text is what the dropdown shows and Value becomes
            // the item value. The selected value is therefore a month count, "Partial" or "0".
            ddlSelMonth.DataSource = listItems;
            ddlSelMonth.DataTextField = nameof(ListItem.Text);
            ddlSelMonth.DataValueField = nameof(ListItem.Value);
            ddlSelMonth.DataBind();
            // The dropdown is enabled even when its only item is "No Fee" or "No Regular Fee".
            ddlSelMonth.Enabled = true;

        }
        catch (Exception ex)
        {
            // Only the exception message is shown. ddlSelMonth keeps its earlier binding, and
            // btnProPay keeps any state set before the failure point.
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Keeps ASCII digits, ASCII letters, period, underscore and space, and drops every other
    /// character. Example: "A-b_1.c!" gives "Ab_1.c". An empty input returns an empty string.
    /// </summary>
    public static string RemoveSpecialCharacters(string str)
    {
        StringBuilder sb = new StringBuilder();
        char c;
        string strt;
        try
        {
            // A null str makes the foreach throw. The catch then returns whatever sb holds, which
            // for null input is an empty string, so callers get no exception.
            foreach (char c_loopVariable in str)
            {
                c = c_loopVariable;
                // The range tests compare UTF-16 code units, so only basic Latin letters and
                // digits pass. Accented letters, full-width digits, tabs and hyphens are all
                // removed.
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            strt = sb.ToString();
        }
        catch (Exception)
        {
            strt = sb.ToString();
        }
        return strt;
    }
}
