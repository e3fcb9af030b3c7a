using System.Configuration;

namespace alteZa
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// The caldevo database's connection string, from the dbstring app setting.
        /// </summary>
        public static string strDBcaldeVo = ConfigurationSettings.AppSettings["dbstring"];
    }
}
