/*
 * Builds an authentication-configuration step for an LTE NAS instance on top of
 * EnableAuthentication, keeping a reference to that NAS instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevelopmentLibraryServices;


namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class ConfigureAuthenticationParameters : EnableAuthentication
	{
        /// <summary>
        /// Class to Configure Authentication Parameters
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureAuthenticationParameters(NAS instance)
            : base(instance)
        {
            // The NAS instance also goes to the base constructor, and it is then stored again in
            // NASRef.
            NASRef = instance;        
        }

    }
}
