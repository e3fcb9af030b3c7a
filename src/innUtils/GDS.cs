/*
 * Reads a reservation sent as XML into a PegasusEntity and stores it through crs_reservation_add.
 * GDSFactory returns a PegasusReservation only for the type name of innConstants.Type.CRS, and
 * null for any other type. The caller then calls CreateNewReservation, which takes the new
 * confirmation number from the first cell of the procedure's result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using Microsoft.ApplicationBlocks.Data;

namespace innUtils
{
    /// <summary>
    /// An entity that a global distribution system hands in.
    /// </summary>
    public abstract class GDSBase { }

    /// <summary>
    /// A new reservation as the CRS sends it, in XML.
    /// </summary>
    public class PegasusEntity : GDSBase
    {
        public string PropertyID;
        public string FirstName;
        public string LastName;
        public DateTime ArrivalDate;
        public DateTime DepartureDate;
    }

    public class GDSUtil
    {
        /// <summary>
        /// XmlSerializer expects the root element PegasusEntity, with child elements named like the
        /// fields. Another root throws InvalidOperationException, and missing children leave nulls
        /// and DateTime.MinValue.
        /// </summary>
        public static GDSBase DeSerializePegasusEntity(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PegasusEntity));
            using (StringReader reader = new StringReader(xml))
            {
                return (PegasusEntity)serializer.Deserialize(reader);
            }
        }
    }

    public class Reservation
    {
        public int ConfirmationNo;
    }

    public class PegasusReservation : Reservation
    {
        private SqlConnection connCaldevo;

        public PegasusReservation(string connectionString)
        {
            connCaldevo = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Stores the reservation and sets ConfirmationNo to its new number.
        /// </summary>
        public void CreateNewReservation(GDSBase entity)
        {
            // Throws InvalidCastException for any GDSBase that is not a PegasusEntity.
            PegasusEntity pegasus = (PegasusEntity)entity;
            SqlParameter[] param = new SqlParameter[5];
            param[0] = new SqlParameter("@PropertyID", SqlDbType.NVarChar); param[0].Value = pegasus.PropertyID;
            param[1] = new SqlParameter("@FirstName", SqlDbType.NVarChar); param[1].Value = pegasus.FirstName;
            param[2] = new SqlParameter("@LastName", SqlDbType.NVarChar); param[2].Value = pegasus.LastName;
            param[3] = new SqlParameter("@ArrivalDate", SqlDbType.DateTime); param[3].Value = pegasus.ArrivalDate;
            param[4] = new SqlParameter("@DepartureDate", SqlDbType.DateTime); param[4].Value = pegasus.DepartureDate;
            DataSet ds = SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, "crs_reservation_add", param);
            // The first cell must be a 32-bit integer. An empty result or any other type throws
            // and leaves ConfirmationNo unchanged.
            ConfirmationNo = (int)ds.Tables[0].Rows[0][0];
        }
    }

    public class GDSFactory
    {
        public static Reservation GetcaldeVoGDS(string type, GDSBase entity, string connectionString)
        {
            // Enum ToString gives "CRS", so the match is exact and case-sensitive; "crs" gets
            // null.
            if (type == innConstants.Type.CRS.ToString())
                return new PegasusReservation(connectionString);
            return null;
        }
    }
}
