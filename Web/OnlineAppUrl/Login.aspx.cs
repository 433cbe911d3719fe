/*
 * Login page code-behind that gives the page typed access to the current request's profile and its
 * application instance through the page's HttpContext.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using WebService;
using System.Data.OleDb;

public partial class Login : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Image Image1;

        #region property block
        /// <summary>
        /// Casts the context's profile to DefaultProfile; a profile object of another type makes
        /// the cast throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Read from the context on each access, so it follows the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
    }
