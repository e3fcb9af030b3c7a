/*
 * Marks a web method for a SOAP extension and carries a settable priority and a filename setting;
 * the reported extension type is this attribute class itself.
 */
using System;
using System.Web.Services.Protocols;


namespace SoapReverserExtensionLib
{
    [AttributeUsage(AttributeTargets.Method)]
	public class ReverserExtensionAttribute : SoapExtensionAttribute
	{
		private int priority;
		public override Type ExtensionType
		{
			get
			{
				return typeof(ReverserExtensionAttribute);
			}
		}
		public override int Priority
		{
			get
			{
				return priority;
			}
			set
			{
				priority = value;
			}
		}
        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }

        /// <summary>
        /// Default used when Filename is not assigned on the attribute.
        /// </summary>
        private string filename = "log";
    
    }
}
