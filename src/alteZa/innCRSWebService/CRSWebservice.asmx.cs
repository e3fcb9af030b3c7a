using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Configuration;
using innUtils ;

namespace alteZa.innCRSWebService
{
    [System.Web.Services.WebService(Namespace = "http://www.hotelservices.example/alteZa/innCrsWebService/", Description = "<b>caldeVo CRS WebService</b><br><br>")]    

	public class CRSWebservice : System.Web.Services.WebService
    {

       

		#region Designer generated code
		/// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;		
		#endregion

		#region alteZa Support

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Constructor

		 public CRSWebservice()
		{
			//CODEGEN: This call is required by the Web Services Designer
			InitializeComponent();
            
		}
		#endregion

		#region Component Designer generated code		
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}		
		
		#endregion


        /// <summary>
        /// EnableSession must stay true, because the method writes to Session and Session is null
        /// without it.
        /// </summary>
        [WebMethod (Description = "<br>Create New Reservation", EnableSession = true)]
        public int CreateNewReservation(string pPegasusEntity)
        {
            // Resets the per-session entity counter to 0 before each new reservation.
            Session["entityCount"] = 0;
            innUtils.PegasusEntity obj = (innUtils.PegasusEntity)GDSUtil.DeSerializePegasusEntity(pPegasusEntity);
            // The cast throws InvalidCastException if the factory returns anything other than a
            // PegasusReservation. The "dbstring" setting must exist, or ToString is called on
            // null.
            PegasusReservation reservation = (PegasusReservation)GDSFactory.GetcaldeVoGDS(innConstants.Type.CRS.ToString(), obj, ConfigurationSettings.AppSettings["dbstring"].ToString());
            reservation.CreateNewReservation(obj);
            // ConfirmationNo is read only after CreateNewReservation has run.
            return reservation.ConfirmationNo;
        }

    }
}
