/*
 * Edits a weekly timetable setup made of two break selections, ten period start times and a grid
 * of 70 cells, seven days by ten periods, where each cell either holds a class or is marked
 * NoClass. Page_Load sends users with no session UserID to the login page and, on the first load
 * only, calls bindData. bindData reads the stored setup from the USP_TTSetup procedure through the
 * web service client and copies it into the controls. Each cell's click handler flips that cell's
 * text between empty and NoClass, and the controls carry that state from one postback to the next.
 * btnSave_Click reads every control into one Hashtable, sends it to the same procedure, shows a
 * result popup in lblContentMessage and then calls bindData again.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Drawing;

public partial class TimeTable_WeeklyMatrix : System.Web.UI.Page
{
    #region "Page Init"

    /// <summary>
    /// Page_Load runs on every request, first loads and postbacks alike, and it runs before the
    /// click handlers below. A request without a session UserID therefore never reaches the toggle
    /// or save code.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserID in session, the user is sent to the login page. Passing true ends the
        // response, so nothing below runs for that request.
        if (Session["UserID"] != null)
        {
            // Data is bound only on the first load. On a postback, cells toggled by the user keep
            // their state from view state instead of being overwritten by stored values.
            if (!IsPostBack)
            {
                // bindData fills the breaks, times, count and marked cells from the stored row. It
                // only ever adds NoClass marks, so any cell not listed in the stored value keeps
                // the state the page starts with.
                bindData();
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #endregion

    #region "Button Click Event"

    /// <summary>
    /// Each cell's Text is its only state: an empty string means a class is held and "NoClass"
    /// means no class. Save and load compare against these exact strings, so any other text counts
    /// as a teaching period. The colour only mirrors the state.
    /// </summary>
    protected void Mon_P0_Click(object sender, EventArgs e)
    {
        // The save message is hidden so a popup from an earlier save does not show again after
        // this postback.
        lblContentMessage.Style.Add("display", "none");

        // Only an exact empty string counts as a held class here. A cell whose Text is anything
        // else, whether NoClass or other text, takes the else branch and is cleared. Starting from
        // any non-empty text, it takes two clicks to reach NoClass.
        if (Mon_P0.Text == "")
        {
            // btnSave_Click tests for this exact, case-sensitive string. Text such as "noclass" or
            // "No Class" would be counted as a teaching period.
            Mon_P0.Text = "NoClass";
            // bindData sets the same orange when it marks a cell from stored data, so a loaded
            // mark and a clicked mark look the same.
            Mon_P0.BackColor = Color.Orange;
        }
        else
        {
            // Once the cell is back to empty, the next save counts it again in TotalNoOfPeriods.
            // For example, clearing one of three marked cells raises the saved count from 67 to
            // 68.
            Mon_P0.Text = "";
            // White is set only in these handlers and never in bindData, so a cell turns white
            // only through a click.
            Mon_P0.BackColor = Color.White;
        }
    }
    /// <summary>
    /// The sender and event arguments are ignored, and the handler always toggles Mon_P1 by name.
    /// Attaching another control's click to it would toggle Mon_P1, not the control that was
    /// clicked.
    /// </summary>
    protected void Mon_P1_Click(object sender, EventArgs e)
    {
        // Style.Add on the display key replaces any earlier value in the label's style collection,
        // including the block value set by btnSave_Click, so the label stays hidden in this
        // response.
        lblContentMessage.Style.Add("display", "none");

        // Worked example: Mon_P1 starts empty and one click sets it to NoClass. A second click on
        // the next postback finds NoClass rather than an empty string and returns the cell to
        // empty.
        if (Mon_P1.Text == "")
        {
            Mon_P1.Text = "NoClass";
            Mon_P1.BackColor = Color.Orange;
        }
        else
        {
            Mon_P1.Text = "";
            Mon_P1.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Marking only Mon_P2 and saving sends NOCLASS as Mon-P2+ and TotalNoOfPeriods as 69.
    /// </summary>
    protected void Mon_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P2.Text == "")
        {
            Mon_P2.Text = "NoClass";
            Mon_P2.BackColor = Color.Orange;
        }
        else
        {
            Mon_P2.Text = "";
            Mon_P2.BackColor = Color.White;
        }
    }
    protected void Mon_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // The order of the saved string is fixed by btnSave_Click, not by the order of clicks.
        // Marking Mon_P3 first and Mon_P0 second still saves Mon-P0+Mon-P3+.
        if (Mon_P3.Text == "")
        {
            Mon_P3.Text = "NoClass";
            Mon_P3.BackColor = Color.Orange;
        }
        else
        {
            Mon_P3.Text = "";
            Mon_P3.BackColor = Color.White;
        }
    }
    protected void Mon_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P4.Text == "")
        {
            Mon_P4.Text = "NoClass";
            Mon_P4.BackColor = Color.Orange;
        }
        else
        {
            Mon_P4.Text = "";
            Mon_P4.BackColor = Color.White;
        }
    }
    /// <summary>
    /// No handler reads or changes lblTotalPeriod. The label keeps the last stored count while
    /// cells are toggled, until a save reloads it.
    /// </summary>
    protected void Mon_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P5.Text == "")
        {
            Mon_P5.Text = "NoClass";
            Mon_P5.BackColor = Color.Orange;
        }
        else
        {
            Mon_P5.Text = "";
            Mon_P5.BackColor = Color.White;
        }
    }
    /// <summary>
    /// A click changes only this cell and the message label. Nothing is sent to the service until
    /// btnSave_Click runs, so leaving the page after clicking loses the change.
    /// </summary>
    protected void Mon_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P6.Text == "")
        {
            Mon_P6.Text = "NoClass";
            Mon_P6.BackColor = Color.Orange;
        }
        else
        {
            Mon_P6.Text = "";
            Mon_P6.BackColor = Color.White;
        }
    }
    protected void Mon_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P7.Text == "")
        {
            Mon_P7.Text = "NoClass";
            Mon_P7.BackColor = Color.Orange;
        }
        else
        {
            Mon_P7.Text = "";
            Mon_P7.BackColor = Color.White;
        }
    }
    protected void Mon_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P8.Text == "")
        {
            Mon_P8.Text = "NoClass";
            Mon_P8.BackColor = Color.Orange;
        }
        else
        {
            Mon_P8.Text = "";
            Mon_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Mon_P9 is the tenth and last Monday cell. Marking all ten Monday cells and saving gives a
    /// count of 60.
    /// </summary>
    protected void Mon_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Mon_P9.Text == "")
        {
            Mon_P9.Text = "NoClass";
            Mon_P9.BackColor = Color.Orange;
        }
        else
        {
            Mon_P9.Text = "";
            Mon_P9.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle as the Monday cells.
    /// </summary>
    protected void Tue_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Tue_P0 is the eleventh cell in the save order, read straight after Mon_P9.
        if (Tue_P0.Text == "")
        {
            Tue_P0.Text = "NoClass";
            Tue_P0.BackColor = Color.Orange;
        }
        else
        {
            Tue_P0.Text = "";
            Tue_P0.BackColor = Color.White;
        }
    }
    protected void Tue_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Tuesday cells follow the same empty/NoClass rule. Because each handler toggles only its
        // own cell, any mix of marks across days is possible.
        if (Tue_P1.Text == "")
        {
            Tue_P1.Text = "NoClass";
            Tue_P1.BackColor = Color.Orange;
        }
        else
        {
            Tue_P1.Text = "";
            Tue_P1.BackColor = Color.White;
        }
    }
    protected void Tue_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P2.Text == "")
        {
            Tue_P2.Text = "NoClass";
            Tue_P2.BackColor = Color.Orange;
        }
        else
        {
            Tue_P2.Text = "";
            Tue_P2.BackColor = Color.White;
        }
    }
    protected void Tue_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P3.Text == "")
        {
            Tue_P3.Text = "NoClass";
            Tue_P3.BackColor = Color.Orange;
        }
        else
        {
            Tue_P3.Text = "";
            Tue_P3.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Marking Tue_P4 and Wed_P4 together and saving gives Tue-P4+Wed-P4+ and a count of 68.
    /// </summary>
    protected void Tue_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P4.Text == "")
        {
            Tue_P4.Text = "NoClass";
            Tue_P4.BackColor = Color.Orange;
        }
        else
        {
            Tue_P4.Text = "";
            Tue_P4.BackColor = Color.White;
        }
    }
    protected void Tue_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P5.Text == "")
        {
            Tue_P5.Text = "NoClass";
            Tue_P5.BackColor = Color.Orange;
        }
        else
        {
            Tue_P5.Text = "";
            Tue_P5.BackColor = Color.White;
        }
    }
    protected void Tue_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P6.Text == "")
        {
            Tue_P6.Text = "NoClass";
            Tue_P6.BackColor = Color.Orange;
        }
        else
        {
            Tue_P6.Text = "";
            Tue_P6.BackColor = Color.White;
        }
    }
    protected void Tue_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P7.Text == "")
        {
            Tue_P7.Text = "NoClass";
            Tue_P7.BackColor = Color.Orange;
        }
        else
        {
            Tue_P7.Text = "";
            Tue_P7.BackColor = Color.White;
        }
    }
    protected void Tue_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P8.Text == "")
        {
            Tue_P8.Text = "NoClass";
            Tue_P8.BackColor = Color.Orange;
        }
        else
        {
            Tue_P8.Text = "";
            Tue_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Tue_P9 is the twentieth cell read at save time. Marking every Monday and Tuesday cell leaves
    /// a count of 50.
    /// </summary>
    protected void Tue_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Tue_P9.Text == "")
        {
            Tue_P9.Text = "NoClass";
            Tue_P9.BackColor = Color.Orange;
        }
        else
        {
            Tue_P9.Text = "";
            Tue_P9.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle as the Monday cells.
    /// </summary>
    protected void Wed_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Wed_P0 is read at save time as the token Wed-P0. bindData turns it back into Wed_P0 to
        // find this cell again.
        if (Wed_P0.Text == "")
        {
            Wed_P0.Text = "NoClass";
            Wed_P0.BackColor = Color.Orange;
        }
        else
        {
            Wed_P0.Text = "";
            Wed_P0.BackColor = Color.White;
        }
    }
    protected void Wed_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P1.Text == "")
        {
            Wed_P1.Text = "NoClass";
            Wed_P1.BackColor = Color.Orange;
        }
        else
        {
            Wed_P1.Text = "";
            Wed_P1.BackColor = Color.White;
        }
    }
    protected void Wed_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P2.Text == "")
        {
            Wed_P2.Text = "NoClass";
            Wed_P2.BackColor = Color.Orange;
        }
        else
        {
            Wed_P2.Text = "";
            Wed_P2.BackColor = Color.White;
        }
    }
    protected void Wed_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P3.Text == "")
        {
            Wed_P3.Text = "NoClass";
            Wed_P3.BackColor = Color.Orange;
        }
        else
        {
            Wed_P3.Text = "";
            Wed_P3.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Clicking Wed_P4 an even number of times between saves leaves it as it was, because each
    /// click only inverts the current text.
    /// </summary>
    protected void Wed_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P4.Text == "")
        {
            Wed_P4.Text = "NoClass";
            Wed_P4.BackColor = Color.Orange;
        }
        else
        {
            Wed_P4.Text = "";
            Wed_P4.BackColor = Color.White;
        }
    }
    protected void Wed_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P5.Text == "")
        {
            Wed_P5.Text = "NoClass";
            Wed_P5.BackColor = Color.Orange;
        }
        else
        {
            Wed_P5.Text = "";
            Wed_P5.BackColor = Color.White;
        }
    }
    protected void Wed_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P6.Text == "")
        {
            Wed_P6.Text = "NoClass";
            Wed_P6.BackColor = Color.Orange;
        }
        else
        {
            Wed_P6.Text = "";
            Wed_P6.BackColor = Color.White;
        }
    }
    protected void Wed_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P7.Text == "")
        {
            Wed_P7.Text = "NoClass";
            Wed_P7.BackColor = Color.Orange;
        }
        else
        {
            Wed_P7.Text = "";
            Wed_P7.BackColor = Color.White;
        }
    }
    protected void Wed_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P8.Text == "")
        {
            Wed_P8.Text = "NoClass";
            Wed_P8.BackColor = Color.Orange;
        }
        else
        {
            Wed_P8.Text = "";
            Wed_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Wed_P9 closes the thirty cells of the first three days in the save order.
    /// </summary>
    protected void Wed_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Wed_P9.Text == "")
        {
            Wed_P9.Text = "NoClass";
            Wed_P9.BackColor = Color.Orange;
        }
        else
        {
            Wed_P9.Text = "";
            Wed_P9.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle as the Monday cells.
    /// </summary>
    protected void Thu_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Thu_P0 is the thirty-first cell read at save time. A cell's place in the save order
        // depends only on its day and period.
        if (Thu_P0.Text == "")
        {
            Thu_P0.Text = "NoClass";
            Thu_P0.BackColor = Color.Orange;
        }
        else
        {
            Thu_P0.Text = "";
            Thu_P0.BackColor = Color.White;
        }
    }
    protected void Thu_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P1.Text == "")
        {
            Thu_P1.Text = "NoClass";
            Thu_P1.BackColor = Color.Orange;
        }
        else
        {
            Thu_P1.Text = "";
            Thu_P1.BackColor = Color.White;
        }
    }
    protected void Thu_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P2.Text == "")
        {
            Thu_P2.Text = "NoClass";
            Thu_P2.BackColor = Color.Orange;
        }
        else
        {
            Thu_P2.Text = "";
            Thu_P2.BackColor = Color.White;
        }
    }
    protected void Thu_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P3.Text == "")
        {
            Thu_P3.Text = "NoClass";
            Thu_P3.BackColor = Color.Orange;
        }
        else
        {
            Thu_P3.Text = "";
            Thu_P3.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Reloading after a save does not clear a Thursday mark the user removed, because bindData
    /// only sets marks. The cleared state from this postback stays until the next full load.
    /// </summary>
    protected void Thu_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P4.Text == "")
        {
            Thu_P4.Text = "NoClass";
            Thu_P4.BackColor = Color.Orange;
        }
        else
        {
            Thu_P4.Text = "";
            Thu_P4.BackColor = Color.White;
        }
    }
    protected void Thu_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P5.Text == "")
        {
            Thu_P5.Text = "NoClass";
            Thu_P5.BackColor = Color.Orange;
        }
        else
        {
            Thu_P5.Text = "";
            Thu_P5.BackColor = Color.White;
        }
    }
    protected void Thu_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P6.Text == "")
        {
            Thu_P6.Text = "NoClass";
            Thu_P6.BackColor = Color.Orange;
        }
        else
        {
            Thu_P6.Text = "";
            Thu_P6.BackColor = Color.White;
        }
    }
    protected void Thu_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P7.Text == "")
        {
            Thu_P7.Text = "NoClass";
            Thu_P7.BackColor = Color.Orange;
        }
        else
        {
            Thu_P7.Text = "";
            Thu_P7.BackColor = Color.White;
        }
    }
    protected void Thu_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P8.Text == "")
        {
            Thu_P8.Text = "NoClass";
            Thu_P8.BackColor = Color.Orange;
        }
        else
        {
            Thu_P8.Text = "";
            Thu_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Thu_P9 is the fortieth cell in the save order.
    /// </summary>
    protected void Thu_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Thu_P9.Text == "")
        {
            Thu_P9.Text = "NoClass";
            Thu_P9.BackColor = Color.Orange;
        }
        else
        {
            Thu_P9.Text = "";
            Thu_P9.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle as the Monday cells.
    /// </summary>
    protected void Fri_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Marking only Fri_P0 and saving sends Fri-P0+ with a count of 69, the same count as for
        // any single marked cell.
        if (Fri_P0.Text == "")
        {
            Fri_P0.Text = "NoClass";
            Fri_P0.BackColor = Color.Orange;
        }
        else
        {
            Fri_P0.Text = "";
            Fri_P0.BackColor = Color.White;
        }
    }
    protected void Fri_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P1.Text == "")
        {
            Fri_P1.Text = "NoClass";
            Fri_P1.BackColor = Color.Orange;
        }
        else
        {
            Fri_P1.Text = "";
            Fri_P1.BackColor = Color.White;
        }
    }
    protected void Fri_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P2.Text == "")
        {
            Fri_P2.Text = "NoClass";
            Fri_P2.BackColor = Color.Orange;
        }
        else
        {
            Fri_P2.Text = "";
            Fri_P2.BackColor = Color.White;
        }
    }
    protected void Fri_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P3.Text == "")
        {
            Fri_P3.Text = "NoClass";
            Fri_P3.BackColor = Color.Orange;
        }
        else
        {
            Fri_P3.Text = "";
            Fri_P3.BackColor = Color.White;
        }
    }
    protected void Fri_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P4.Text == "")
        {
            Fri_P4.Text = "NoClass";
            Fri_P4.BackColor = Color.Orange;
        }
        else
        {
            Fri_P4.Text = "";
            Fri_P4.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Friday cells, like all others, are counted only when not marked NoClass. An empty cell and
    /// any other non-NoClass text both add one.
    /// </summary>
    protected void Fri_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P5.Text == "")
        {
            Fri_P5.Text = "NoClass";
            Fri_P5.BackColor = Color.Orange;
        }
        else
        {
            Fri_P5.Text = "";
            Fri_P5.BackColor = Color.White;
        }
    }
    protected void Fri_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P6.Text == "")
        {
            Fri_P6.Text = "NoClass";
            Fri_P6.BackColor = Color.Orange;
        }
        else
        {
            Fri_P6.Text = "";
            Fri_P6.BackColor = Color.White;
        }
    }
    protected void Fri_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P7.Text == "")
        {
            Fri_P7.Text = "NoClass";
            Fri_P7.BackColor = Color.Orange;
        }
        else
        {
            Fri_P7.Text = "";
            Fri_P7.BackColor = Color.White;
        }
    }
    protected void Fri_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P8.Text == "")
        {
            Fri_P8.Text = "NoClass";
            Fri_P8.BackColor = Color.Orange;
        }
        else
        {
            Fri_P8.Text = "";
            Fri_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Fri_P9 is the fiftieth cell read at save time.
    /// </summary>
    protected void Fri_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Fri_P9.Text == "")
        {
            Fri_P9.Text = "NoClass";
            Fri_P9.BackColor = Color.Orange;
        }
        else
        {
            Fri_P9.Text = "";
            Fri_P9.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle; the Saturday handlers run from P9 down to P0, but order has no effect on the
    /// result.
    /// </summary>
    protected void Sat_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Although this handler comes first among the Saturday handlers, btnSave_Click reads
        // Sat_P9 last of the Saturday cells, as the token Sat-P9.
        if (Sat_P9.Text == "")
        {
            Sat_P9.Text = "NoClass";
            Sat_P9.BackColor = Color.Orange;
        }
        else
        {
            Sat_P9.Text = "";
            Sat_P9.BackColor = Color.White;
        }
    }
    protected void Sat_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P8.Text == "")
        {
            Sat_P8.Text = "NoClass";
            Sat_P8.BackColor = Color.Orange;
        }
        else
        {
            Sat_P8.Text = "";
            Sat_P8.BackColor = Color.White;
        }
    }
    protected void Sat_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P7.Text == "")
        {
            Sat_P7.Text = "NoClass";
            Sat_P7.BackColor = Color.Orange;
        }
        else
        {
            Sat_P7.Text = "";
            Sat_P7.BackColor = Color.White;
        }
    }
    protected void Sat_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P6.Text == "")
        {
            Sat_P6.Text = "NoClass";
            Sat_P6.BackColor = Color.Orange;
        }
        else
        {
            Sat_P6.Text = "";
            Sat_P6.BackColor = Color.White;
        }
    }
    protected void Sat_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P5.Text == "")
        {
            Sat_P5.Text = "NoClass";
            Sat_P5.BackColor = Color.Orange;
        }
        else
        {
            Sat_P5.Text = "";
            Sat_P5.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Marking Sat_P4 and Sat_P5 and saving gives Sat-P4+Sat-P5+ and a count of 68.
    /// </summary>
    protected void Sat_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P4.Text == "")
        {
            Sat_P4.Text = "NoClass";
            Sat_P4.BackColor = Color.Orange;
        }
        else
        {
            Sat_P4.Text = "";
            Sat_P4.BackColor = Color.White;
        }
    }
    protected void Sat_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P3.Text == "")
        {
            Sat_P3.Text = "NoClass";
            Sat_P3.BackColor = Color.Orange;
        }
        else
        {
            Sat_P3.Text = "";
            Sat_P3.BackColor = Color.White;
        }
    }
    protected void Sat_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P2.Text == "")
        {
            Sat_P2.Text = "NoClass";
            Sat_P2.BackColor = Color.Orange;
        }
        else
        {
            Sat_P2.Text = "";
            Sat_P2.BackColor = Color.White;
        }
    }
    protected void Sat_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P1.Text == "")
        {
            Sat_P1.Text = "NoClass";
            Sat_P1.BackColor = Color.Orange;
        }
        else
        {
            Sat_P1.Text = "";
            Sat_P1.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Sat_P0 is the fifty-first cell in the save order, even though its handler is the last of the
    /// Saturday group here.
    /// </summary>
    protected void Sat_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sat_P0.Text == "")
        {
            Sat_P0.Text = "NoClass";
            Sat_P0.BackColor = Color.Orange;
        }
        else
        {
            Sat_P0.Text = "";
            Sat_P0.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Same toggle as the Monday cells.
    /// </summary>
    protected void Sun_P0_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        // Sun_P0 is the sixty-first cell read at save time.
        if (Sun_P0.Text == "")
        {
            Sun_P0.Text = "NoClass";
            Sun_P0.BackColor = Color.Orange;
        }
        else
        {
            Sun_P0.Text = "";
            Sun_P0.BackColor = Color.White;
        }
    }
    protected void Sun_P1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P1.Text == "")
        {
            Sun_P1.Text = "NoClass";
            Sun_P1.BackColor = Color.Orange;
        }
        else
        {
            Sun_P1.Text = "";
            Sun_P1.BackColor = Color.White;
        }
    }
    protected void Sun_P2_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P2.Text == "")
        {
            Sun_P2.Text = "NoClass";
            Sun_P2.BackColor = Color.Orange;
        }
        else
        {
            Sun_P2.Text = "";
            Sun_P2.BackColor = Color.White;
        }
    }
    protected void Sun_P3_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P3.Text == "")
        {
            Sun_P3.Text = "NoClass";
            Sun_P3.BackColor = Color.Orange;
        }
        else
        {
            Sun_P3.Text = "";
            Sun_P3.BackColor = Color.White;
        }
    }
    protected void Sun_P4_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P4.Text == "")
        {
            Sun_P4.Text = "NoClass";
            Sun_P4.BackColor = Color.Orange;
        }
        else
        {
            Sun_P4.Text = "";
            Sun_P4.BackColor = Color.White;
        }
    }
    /// <summary>
    /// A marked Sun_P5 is saved as Sun-P5+ with its plus sign, as for every cell except Sun_P9.
    /// </summary>
    protected void Sun_P5_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P5.Text == "")
        {
            Sun_P5.Text = "NoClass";
            Sun_P5.BackColor = Color.Orange;
        }
        else
        {
            Sun_P5.Text = "";
            Sun_P5.BackColor = Color.White;
        }
    }
    protected void Sun_P6_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P6.Text == "")
        {
            Sun_P6.Text = "NoClass";
            Sun_P6.BackColor = Color.Orange;
        }
        else
        {
            Sun_P6.Text = "";
            Sun_P6.BackColor = Color.White;
        }
    }
    protected void Sun_P7_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P7.Text == "")
        {
            Sun_P7.Text = "NoClass";
            Sun_P7.BackColor = Color.Orange;
        }
        else
        {
            Sun_P7.Text = "";
            Sun_P7.BackColor = Color.White;
        }
    }
    protected void Sun_P8_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P8.Text == "")
        {
            Sun_P8.Text = "NoClass";
            Sun_P8.BackColor = Color.Orange;
        }
        else
        {
            Sun_P8.Text = "";
            Sun_P8.BackColor = Color.White;
        }
    }
    /// <summary>
    /// Sun_P9 is the seventieth and final cell that btnSave_Click reads.
    /// </summary>
    protected void Sun_P9_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");

        if (Sun_P9.Text == "")
        {
            Sun_P9.Text = "NoClass";
            Sun_P9.BackColor = Color.Orange;
        }
        else
        {
            Sun_P9.Text = "";
            Sun_P9.BackColor = Color.White;
        }
    }

    #endregion

    #region "save / Query"

    /// <summary>
    /// Sends the whole setup in one call: both breaks, ten period start times, the count of
    /// teaching cells, and the list of NoClass cells.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible before the result text is set. The cell handlers hide
        // it again, so the popup does not reappear on the next toggle.
        lblContentMessage.Style.Add("display", "block");
        // str starts empty. If no cell is marked it stays empty, and NOCLASS is sent as an empty
        // string with a count of 70.
        string str = "";
        // i starts at 0 and gains one for each cell not marked NoClass.
        int i = 0;
        // Hashtable.Add throws ArgumentException for a key that is already present, so each of the
        // fifteen keys can be added only once per save.
        Hashtable has = new Hashtable();
        // A new client is created for this save. bindData creates its own when it is called at the
        // end.
        WebService.SmsServicesClient sms = new WebService.SmsServicesClient();

        // The Identity value chooses the action inside USP_TTSetup. The same procedure is called
        // with SelectSetup in bindData.
        has.Add("Identity", "InsertSetup");
        // The key names here are the same names bindData reads back as columns.
        has.Add("Recess1", ddlFirstBreak.Text);
        // For a drop-down, Text returns the selected value. Recess2 therefore carries
        // ddlSecondBreak's SelectedValue, and bindData later sets it back from the Recess2 column.
        has.Add("Recess2", ddlSecondBreak.Text);
        // Time text is trimmed but not checked, so " 09:00 " is saved as "09:00", and any other
        // typed text is sent as it stands.
        has.Add("P0TIME", txtTime0.Text.Trim());
        has.Add("P1TIME", txtTime1.Text.Trim());
        has.Add("P2TIME", txtTime2.Text.Trim());
        has.Add("P3TIME", txtTime3.Text.Trim());
        has.Add("P4TIME", txtTime4.Text.Trim());
        has.Add("P5TIME", txtTime5.Text.Trim());
        has.Add("P6TIME", txtTime6.Text.Trim());
        has.Add("P7TIME", txtTime7.Text.Trim());
        has.Add("P8TIME", txtTime8.Text.Trim());
        // The ten time boxes map one to one onto P0TIME to P9TIME, the same ten period indexes the
        // grid cells use.
        has.Add("P9TIME", txtTime9.Text.Trim());

        // Cells are read in a fixed order, Monday to Sunday and P0 to P9 within each day. Each
        // marked cell adds Day-Pn followed by a plus sign, so marking Mon-P0 and Tue-P3 gives
        // Mon-P0+Tue-P3+.
        if (Mon_P0.Text == "NoClass") { str = str + "Mon-P0" + "+"; }
        else { i = i + 1; }

        // Every cell takes exactly one branch, so the number of tokens in str plus i is always 70.
        if (Mon_P1.Text == "NoClass") { str = str + "Mon-P1" + "+"; }
        else { i = i + 1; }

        if (Mon_P2.Text == "NoClass") { str = str + "Mon-P2" + "+"; }
        else { i = i + 1; }

        if (Mon_P3.Text == "NoClass") { str = str + "Mon-P3" + "+"; }
        else { i = i + 1; }

        if (Mon_P4.Text == "NoClass") { str = str + "Mon-P4" + "+"; }
        else { i = i + 1; }

        if (Mon_P5.Text == "NoClass") { str = str + "Mon-P5" + "+"; }
        else { i = i + 1; }

        if (Mon_P6.Text == "NoClass") { str = str + "Mon-P6" + "+"; }
        else { i = i + 1; }

        if (Mon_P7.Text == "NoClass") { str = str + "Mon-P7" + "+"; }
        else { i = i + 1; }

        if (Mon_P8.Text == "NoClass") { str = str + "Mon-P8" + "+"; }
        else { i = i + 1; }

        if (Mon_P9.Text == "NoClass") { str = str + "Mon-P9" + "+"; }
        else { i = i + 1; }

        // Tuesday tokens follow straight after Monday's. With Mon_P9 and Tue_P0 marked, the string
        // holds Mon-P9+Tue-P0+.
        if (Tue_P0.Text == "NoClass") { str = str + "Tue-P0" + "+"; }
        else { i = i + 1; }

        if (Tue_P1.Text == "NoClass") { str = str + "Tue-P1" + "+"; }
        else { i = i + 1; }

        if (Tue_P2.Text == "NoClass") { str = str + "Tue-P2" + "+"; }
        else { i = i + 1; }

        if (Tue_P3.Text == "NoClass") { str = str + "Tue-P3" + "+"; }
        else { i = i + 1; }

        if (Tue_P4.Text == "NoClass") { str = str + "Tue-P4" + "+"; }
        else { i = i + 1; }

        if (Tue_P5.Text == "NoClass") { str = str + "Tue-P5" + "+"; }
        else { i = i + 1; }

        if (Tue_P6.Text == "NoClass") { str = str + "Tue-P6" + "+"; }
        else { i = i + 1; }

        if (Tue_P7.Text == "NoClass") { str = str + "Tue-P7" + "+"; }
        else { i = i + 1; }

        if (Tue_P8.Text == "NoClass") { str = str + "Tue-P8" + "+"; }
        else { i = i + 1; }

        if (Tue_P9.Text == "NoClass") { str = str + "Tue-P9" + "+"; }
        else { i = i + 1; }

        // Each token is written with a hyphen between day and period. Changing that separator here
        // without changing bindData would leave stored marks unmatched on reload.
        if (Wed_P0.Text == "NoClass") { str = str + "Wed-P0" + "+"; }
        else { i = i + 1; }

        if (Wed_P1.Text == "NoClass") { str = str + "Wed-P1" + "+"; }
        else { i = i + 1; }

        if (Wed_P2.Text == "NoClass") { str = str + "Wed-P2" + "+"; }
        else { i = i + 1; }

        if (Wed_P3.Text == "NoClass") { str = str + "Wed-P3" + "+"; }
        else { i = i + 1; }

        if (Wed_P4.Text == "NoClass") { str = str + "Wed-P4" + "+"; }
        else { i = i + 1; }

        if (Wed_P5.Text == "NoClass") { str = str + "Wed-P5" + "+"; }
        else { i = i + 1; }

        if (Wed_P6.Text == "NoClass") { str = str + "Wed-P6" + "+"; }
        else { i = i + 1; }

        if (Wed_P7.Text == "NoClass") { str = str + "Wed-P7" + "+"; }
        else { i = i + 1; }

        if (Wed_P8.Text == "NoClass") { str = str + "Wed-P8" + "+"; }
        else { i = i + 1; }

        if (Wed_P9.Text == "NoClass") { str = str + "Wed-P9" + "+"; }
        else { i = i + 1; }

        // Worked example: with Wed_P2 and Thu_P0 marked, the loop so far has produced
        // Wed-P2+Thu-P0+ and i is 29 after these thirty-one cells.
        if (Thu_P0.Text == "NoClass") { str = str + "Thu-P0" + "+"; }
        else { i = i + 1; }

        if (Thu_P1.Text == "NoClass") { str = str + "Thu-P1" + "+"; }
        else { i = i + 1; }

        if (Thu_P2.Text == "NoClass") { str = str + "Thu-P2" + "+"; }
        else { i = i + 1; }

        if (Thu_P3.Text == "NoClass") { str = str + "Thu-P3" + "+"; }
        else { i = i + 1; }

        if (Thu_P4.Text == "NoClass") { str = str + "Thu-P4" + "+"; }
        else { i = i + 1; }

        if (Thu_P5.Text == "NoClass") { str = str + "Thu-P5" + "+"; }
        else { i = i + 1; }

        if (Thu_P6.Text == "NoClass") { str = str + "Thu-P6" + "+"; }
        else { i = i + 1; }

        if (Thu_P7.Text == "NoClass") { str = str + "Thu-P7" + "+"; }
        else { i = i + 1; }

        if (Thu_P8.Text == "NoClass") { str = str + "Thu-P8" + "+"; }
        else { i = i + 1; }

        if (Thu_P9.Text == "NoClass") { str = str + "Thu-P9" + "+"; }
        else { i = i + 1; }

        // Friday continues the same fixed order. For the last three Friday tokens to be next to
        // one another, Fri_P7, Fri_P8 and Fri_P9 all have to be marked.
        if (Fri_P0.Text == "NoClass") { str = str + "Fri-P0" + "+"; }
        else { i = i + 1; }

        if (Fri_P1.Text == "NoClass") { str = str + "Fri-P1" + "+"; }
        else { i = i + 1; }

        if (Fri_P2.Text == "NoClass") { str = str + "Fri-P2" + "+"; }
        else { i = i + 1; }

        if (Fri_P3.Text == "NoClass") { str = str + "Fri-P3" + "+"; }
        else { i = i + 1; }

        if (Fri_P4.Text == "NoClass") { str = str + "Fri-P4" + "+"; }
        else { i = i + 1; }

        if (Fri_P5.Text == "NoClass") { str = str + "Fri-P5" + "+"; }
        else { i = i + 1; }

        if (Fri_P6.Text == "NoClass") { str = str + "Fri-P6" + "+"; }
        else { i = i + 1; }

        if (Fri_P7.Text == "NoClass") { str = str + "Fri-P7" + "+"; }
        else { i = i + 1; }

        if (Fri_P8.Text == "NoClass") { str = str + "Fri-P8" + "+"; }
        else { i = i + 1; }

        if (Fri_P9.Text == "NoClass") { str = str + "Fri-P9" + "+"; }
        else { i = i + 1; }

        // Saturday is read here from P0 upward, the reverse of its handler order, so Sat-P0 is
        // saved before Sat-P9.
        if (Sat_P0.Text == "NoClass") { str = str + "Sat-P0" + "+"; }
        else { i = i + 1; }

        if (Sat_P1.Text == "NoClass") { str = str + "Sat-P1" + "+"; }
        else { i = i + 1; }

        if (Sat_P2.Text == "NoClass") { str = str + "Sat-P2" + "+"; }
        else { i = i + 1; }

        if (Sat_P3.Text == "NoClass") { str = str + "Sat-P3" + "+"; }
        else { i = i + 1; }

        if (Sat_P4.Text == "NoClass") { str = str + "Sat-P4" + "+"; }
        else { i = i + 1; }

        if (Sat_P5.Text == "NoClass") { str = str + "Sat-P5" + "+"; }
        else { i = i + 1; }

        if (Sat_P6.Text == "NoClass") { str = str + "Sat-P6" + "+"; }
        else { i = i + 1; }

        if (Sat_P7.Text == "NoClass") { str = str + "Sat-P7" + "+"; }
        else { i = i + 1; }

        if (Sat_P8.Text == "NoClass") { str = str + "Sat-P8" + "+"; }
        else { i = i + 1; }

        if (Sat_P9.Text == "NoClass") { str = str + "Sat-P9" + "+"; }
        else { i = i + 1; }

        // Sunday is read last. With only Sun_P0 marked, the string is Sun-P0+ and the count is 69.
        if (Sun_P0.Text == "NoClass") { str = str + "Sun-P0" + "+"; }
        else { i = i + 1; }

        if (Sun_P1.Text == "NoClass") { str = str + "Sun-P1" + "+"; }
        else { i = i + 1; }

        if (Sun_P2.Text == "NoClass") { str = str + "Sun-P2" + "+"; }
        else { i = i + 1; }

        if (Sun_P3.Text == "NoClass") { str = str + "Sun-P3" + "+"; }
        else { i = i + 1; }

        if (Sun_P4.Text == "NoClass") { str = str + "Sun-P4" + "+"; }
        else { i = i + 1; }

        if (Sun_P5.Text == "NoClass") { str = str + "Sun-P5" + "+"; }
        else { i = i + 1; }

        if (Sun_P6.Text == "NoClass") { str = str + "Sun-P6" + "+"; }
        else { i = i + 1; }

        if (Sun_P7.Text == "NoClass") { str = str + "Sun-P7" + "+"; }
        else { i = i + 1; }

        // Sun_P8 is the last cell whose token carries a trailing plus sign.
        if (Sun_P8.Text == "NoClass") { str = str + "Sun-P8" + "+"; }
        else { i = i + 1; }

        // Sun-P9 is the one entry added without a following plus sign. The string only ends
        // without a trailing separator when this cell is marked.
        if (Sun_P9.Text == "NoClass") { str = str + "Sun-P9"; }
        else { i = i + 1; }

        // i counts every cell not marked NoClass across 7 days and 10 periods, so it runs from 0
        // to 70. For example, 3 marked cells give 67.
        has.Add("TotalNoOfPeriods", i);
        // The separator and the hyphenated Day-Pn form must match what bindData splits and
        // rewrites when it reads the value back.
        has.Add("NOCLASS", str.Length > 0 ? str.Remove(str.Length - 1, 0) : str);

        // A result above zero takes the success branch; zero or less takes the other branch.
        int result = sms.GetExecuteQuery("USP_TTSetup", has);

        // Either branch leaves the label visible, because display was set to block at the start.
        // Only the text differs.
        if (result > 0)
        {

            // A Label writes its Text without HTML encoding, so this markup reaches the browser as
            // elements, not as literal text.
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
            + "<h4>" + "Record Saved Successfully" + "</h4>"
                    + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
        }
        else
        {

            // This markup differs from the success markup only in the element ID, the button class
            // and the heading text.
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                   + "<h4>" + "Record Not Saved" + "</h4>"
                   + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        // Reloading after the save shows the stored count in lblTotalPeriod. The cells already
        // hold their state from this postback.
        bindData();
    }

    /// <summary>
    /// Loads the single stored setup row and copies it into the form: breaks, period start times,
    /// the teaching-period count, and the cells marked NoClass. If no row comes back, every control
    /// keeps its current value.
    /// </summary>
    private void bindData()
    {
        // bindData gets its own client, separate from the one btnSave_Click uses.
        WebService.SmsServicesClient sms = new WebService.SmsServicesClient();

        // The only key sent is Identity with SelectSetup. No other value in this request narrows
        // which row comes back.
        Hashtable has = new Hashtable();
        // This empty table is replaced by the one that GetTable returns.
        DataTable dt = new DataTable();

        has.Add("Identity", "SelectSetup");

        // Only row 0 of the result is read below, and any further rows are ignored.
        dt = sms.GetTable("USP_TTSetup", has);

        if (dt.Rows.Count > 0)
        {
            // The reads use the same column names that btnSave_Click sends as keys. Renaming one
            // side alone leaves that field blank on reload.
            ddlFirstBreak.SelectedValue = dt.Rows[0]["Recess1"].ToString();
            // Setting SelectedValue to a value the list does not contain makes the drop-down throw
            // ArgumentOutOfRangeException. The stored Recess2 must therefore be one of the list's
            // values, which holds for values saved through this page.
            ddlSecondBreak.SelectedValue = dt.Rows[0]["Recess2"].ToString();

            // A DBNull column converts to an empty string through ToString, so a missing time
            // shows as an empty box. Trim strips any padding the stored value carries.
            txtTime0.Text = dt.Rows[0]["P0TIME"].ToString().Trim();
            txtTime1.Text = dt.Rows[0]["P1TIME"].ToString().Trim();
            txtTime2.Text = dt.Rows[0]["P2TIME"].ToString().Trim();
            txtTime3.Text = dt.Rows[0]["P3TIME"].ToString().Trim();
            txtTime4.Text = dt.Rows[0]["P4TIME"].ToString().Trim();
            txtTime5.Text = dt.Rows[0]["P5TIME"].ToString().Trim();
            txtTime6.Text = dt.Rows[0]["P6TIME"].ToString().Trim();
            txtTime7.Text = dt.Rows[0]["P7TIME"].ToString().Trim();
            txtTime8.Text = dt.Rows[0]["P8TIME"].ToString().Trim();
            txtTime9.Text = dt.Rows[0]["P9TIME"].ToString().Trim();

            // This label shows the count stored at save time; it is not recounted from the cells
            // here.
            lblTotalPeriod.Text = dt.Rows[0]["TotalNoOfPeriods"].ToString();

            // A DBNull NOCLASS value likewise becomes an empty string. That splits into one empty
            // token and marks no cell.
            string str = dt.Rows[0]["NOCLASS"].ToString();
            // Saved tokens use a hyphen, as in Mon-P0. Swapping it for an underscore makes each
            // token read like the cell's ID, for example Mon-P0 becomes Mon_P0.
            str = str.Replace('-', '_');

            // For the stored value Mon-P0+Tue-P3+, this gives Mon_P0, Tue_P3 and one empty string.
            string[] array = str.Split('+');

            // Tokens are compared as whole strings, so each must read exactly Day_Pn, as in
            // Mon_P0, to mark its cell. Anything else, including the empty token after a trailing
            // separator, matches no cell and is ignored.
            foreach (string i in array)
            {
                // This loop only ever sets cells to NoClass and never clears them. When called
                // after a save, cells that are not listed keep whatever state the postback left
                // them in.
                if (i == "Mon_P0")
                {
                    Mon_P0.Text = "NoClass"; Mon_P0.BackColor = Color.Orange;
                }
                // The checks are separate ifs, not else-if, so each token is compared with all 70
                // names even after it matches. At most one name can equal it.
                if (i == "Mon_P1")
                {
                    Mon_P1.Text = "NoClass"; Mon_P1.BackColor = Color.Orange;
                }
                if (i == "Mon_P2")
                {
                    Mon_P2.Text = "NoClass"; Mon_P2.BackColor = Color.Orange;
                }
                if (i == "Mon_P3")
                {
                    Mon_P3.Text = "NoClass"; Mon_P3.BackColor = Color.Orange;
                }
                if (i == "Mon_P4")
                {
                    Mon_P4.Text = "NoClass"; Mon_P4.BackColor = Color.Orange;
                }
                if (i == "Mon_P5")
                {
                    Mon_P5.Text = "NoClass"; Mon_P5.BackColor = Color.Orange;
                }
                if (i == "Mon_P6")
                {
                    Mon_P6.Text = "NoClass"; Mon_P6.BackColor = Color.Orange;
                }
                if (i == "Mon_P7")
                {
                    Mon_P7.Text = "NoClass"; Mon_P7.BackColor = Color.Orange;
                }
                if (i == "Mon_P8")
                {
                    Mon_P8.Text = "NoClass"; Mon_P8.BackColor = Color.Orange;
                }
                if (i == "Mon_P9")
                {
                    Mon_P9.Text = "NoClass"; Mon_P9.BackColor = Color.Orange;
                }
                // A repeated token, such as Tue_P0 appearing twice, marks the same cell twice with
                // the same result.
                if (i == "Tue_P0")
                {
                    Tue_P0.Text = "NoClass"; Tue_P0.BackColor = Color.Orange;
                }
                if (i == "Tue_P1")
                {
                    Tue_P1.Text = "NoClass"; Tue_P1.BackColor = Color.Orange;
                }
                if (i == "Tue_P2")
                {
                    Tue_P2.Text = "NoClass"; Tue_P2.BackColor = Color.Orange;
                }
                if (i == "Tue_P3")
                {
                    Tue_P3.Text = "NoClass"; Tue_P3.BackColor = Color.Orange;
                }
                if (i == "Tue_P4")
                {
                    Tue_P4.Text = "NoClass"; Tue_P4.BackColor = Color.Orange;
                }
                if (i == "Tue_P5")
                {
                    Tue_P5.Text = "NoClass"; Tue_P5.BackColor = Color.Orange;
                }
                if (i == "Tue_P6")
                {
                    Tue_P6.Text = "NoClass"; Tue_P6.BackColor = Color.Orange;
                }
                if (i == "Tue_P7")
                {
                    Tue_P7.Text = "NoClass"; Tue_P7.BackColor = Color.Orange;
                }
                if (i == "Tue_P8")
                {
                    Tue_P8.Text = "NoClass"; Tue_P8.BackColor = Color.Orange;
                }
                if (i == "Tue_P9")
                {
                    Tue_P9.Text = "NoClass"; Tue_P9.BackColor = Color.Orange;
                }
                // Tokens are not trimmed. A stored value such as "Mon-P0 + Wed-P0" gives Mon_P0
                // with a trailing space and Wed_P0 with a leading one, and neither matches a cell.
                if (i == "Wed_P0")
                {
                    Wed_P0.Text = "NoClass"; Wed_P0.BackColor = Color.Orange;
                }
                if (i == "Wed_P1")
                {
                    Wed_P1.Text = "NoClass"; Wed_P1.BackColor = Color.Orange;
                }
                if (i == "Wed_P2")
                {
                    Wed_P2.Text = "NoClass"; Wed_P2.BackColor = Color.Orange;
                }
                if (i == "Wed_P3")
                {
                    Wed_P3.Text = "NoClass"; Wed_P3.BackColor = Color.Orange;
                }
                if (i == "Wed_P4")
                {
                    Wed_P4.Text = "NoClass"; Wed_P4.BackColor = Color.Orange;
                }
                if (i == "Wed_P5")
                {
                    Wed_P5.Text = "NoClass"; Wed_P5.BackColor = Color.Orange;
                }
                if (i == "Wed_P6")
                {
                    Wed_P6.Text = "NoClass"; Wed_P6.BackColor = Color.Orange;
                }
                if (i == "Wed_P7")
                {
                    Wed_P7.Text = "NoClass"; Wed_P7.BackColor = Color.Orange;
                }
                if (i == "Wed_P8")
                {
                    Wed_P8.Text = "NoClass"; Wed_P8.BackColor = Color.Orange;
                }
                if (i == "Wed_P9")
                {
                    Wed_P9.Text = "NoClass"; Wed_P9.BackColor = Color.Orange;
                }
                // The comparison is case-sensitive, so a token thu_P0 would not mark Thu_P0.
                if (i == "Thu_P0")
                {
                    Thu_P0.Text = "NoClass"; Thu_P0.BackColor = Color.Orange;
                }
                if (i == "Thu_P1")
                {
                    Thu_P1.Text = "NoClass"; Thu_P1.BackColor = Color.Orange;
                }
                if (i == "Thu_P2")
                {
                    Thu_P2.Text = "NoClass"; Thu_P2.BackColor = Color.Orange;
                }
                if (i == "Thu_P3")
                {
                    Thu_P3.Text = "NoClass"; Thu_P3.BackColor = Color.Orange;
                }
                if (i == "Thu_P4")
                {
                    Thu_P4.Text = "NoClass"; Thu_P4.BackColor = Color.Orange;
                }
                if (i == "Thu_P5")
                {
                    Thu_P5.Text = "NoClass"; Thu_P5.BackColor = Color.Orange;
                }
                if (i == "Thu_P6")
                {
                    Thu_P6.Text = "NoClass"; Thu_P6.BackColor = Color.Orange;
                }
                if (i == "Thu_P7")
                {
                    Thu_P7.Text = "NoClass"; Thu_P7.BackColor = Color.Orange;
                }
                if (i == "Thu_P8")
                {
                    Thu_P8.Text = "NoClass"; Thu_P8.BackColor = Color.Orange;
                }
                if (i == "Thu_P9")
                {
                    Thu_P9.Text = "NoClass"; Thu_P9.BackColor = Color.Orange;
                }
                // Each mark sets Text and BackColor together, the same pair a click sets, so
                // btnSave_Click reads a loaded mark exactly like a clicked one.
                if (i == "Fri_P0")
                {
                    Fri_P0.Text = "NoClass"; Fri_P0.BackColor = Color.Orange;
                }
                if (i == "Fri_P1")
                {
                    Fri_P1.Text = "NoClass"; Fri_P1.BackColor = Color.Orange;
                }
                if (i == "Fri_P2")
                {
                    Fri_P2.Text = "NoClass"; Fri_P2.BackColor = Color.Orange;
                }
                if (i == "Fri_P3")
                {
                    Fri_P3.Text = "NoClass"; Fri_P3.BackColor = Color.Orange;
                }
                if (i == "Fri_P4")
                {
                    Fri_P4.Text = "NoClass"; Fri_P4.BackColor = Color.Orange;
                }
                if (i == "Fri_P5")
                {
                    Fri_P5.Text = "NoClass"; Fri_P5.BackColor = Color.Orange;
                }
                if (i == "Fri_P6")
                {
                    Fri_P6.Text = "NoClass"; Fri_P6.BackColor = Color.Orange;
                }
                if (i == "Fri_P7")
                {
                    Fri_P7.Text = "NoClass"; Fri_P7.BackColor = Color.Orange;
                }
                if (i == "Fri_P8")
                {
                    Fri_P8.Text = "NoClass"; Fri_P8.BackColor = Color.Orange;
                }
                if (i == "Fri_P9")
                {
                    Fri_P9.Text = "NoClass"; Fri_P9.BackColor = Color.Orange;
                }
                // Saturday is checked from P0 to P9 here. Token order in the stored string does
                // not matter, since every token is tested against every name.
                if (i == "Sat_P0")
                {
                    Sat_P0.Text = "NoClass"; Sat_P0.BackColor = Color.Orange;
                }
                if (i == "Sat_P1")
                {
                    Sat_P1.Text = "NoClass"; Sat_P1.BackColor = Color.Orange;
                }
                if (i == "Sat_P2")
                {
                    Sat_P2.Text = "NoClass"; Sat_P2.BackColor = Color.Orange;
                }
                if (i == "Sat_P3")
                {
                    Sat_P3.Text = "NoClass"; Sat_P3.BackColor = Color.Orange;
                }
                if (i == "Sat_P4")
                {
                    Sat_P4.Text = "NoClass"; Sat_P4.BackColor = Color.Orange;
                }
                if (i == "Sat_P5")
                {
                    Sat_P5.Text = "NoClass"; Sat_P5.BackColor = Color.Orange;
                }
                if (i == "Sat_P6")
                {
                    Sat_P6.Text = "NoClass"; Sat_P6.BackColor = Color.Orange;
                }
                if (i == "Sat_P7")
                {
                    Sat_P7.Text = "NoClass"; Sat_P7.BackColor = Color.Orange;
                }
                if (i == "Sat_P8")
                {
                    Sat_P8.Text = "NoClass"; Sat_P8.BackColor = Color.Orange;
                }
                if (i == "Sat_P9")
                {
                    Sat_P9.Text = "NoClass"; Sat_P9.BackColor = Color.Orange;
                }
                // A Sunday token marks its cell the same way as any other day. For example, Sun-P0
                // in the stored value becomes Sun_P0 after the replace and matches this check.
                if (i == "Sun_P0")
                {
                    Sun_P0.Text = "NoClass"; Sun_P0.BackColor = Color.Orange;
                }
                if (i == "Sun_P1")
                {
                    Sun_P1.Text = "NoClass"; Sun_P1.BackColor = Color.Orange;
                }
                if (i == "Sun_P2")
                {
                    Sun_P2.Text = "NoClass"; Sun_P2.BackColor = Color.Orange;
                }
                if (i == "Sun_P3")
                {
                    Sun_P3.Text = "NoClass"; Sun_P3.BackColor = Color.Orange;
                }
                if (i == "Sun_P4")
                {
                    Sun_P4.Text = "NoClass"; Sun_P4.BackColor = Color.Orange;
                }
                if (i == "Sun_P5")
                {
                    Sun_P5.Text = "NoClass"; Sun_P5.BackColor = Color.Orange;
                }
                if (i == "Sun_P6")
                {
                    Sun_P6.Text = "NoClass"; Sun_P6.BackColor = Color.Orange;
                }
                if (i == "Sun_P7")
                {
                    Sun_P7.Text = "NoClass"; Sun_P7.BackColor = Color.Orange;
                }
                if (i == "Sun_P8")
                {
                    Sun_P8.Text = "NoClass"; Sun_P8.BackColor = Color.Orange;
                }
                // When Sun_P9 was marked, its token has no trailing plus, but it still splits out
                // as the final element Sun_P9 and matches here.
                if (i == "Sun_P9")
                {
                    Sun_P9.Text = "NoClass"; Sun_P9.BackColor = Color.Orange;
                }
            }
        }
    }
    #endregion
}
