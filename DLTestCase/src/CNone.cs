/*
 * Declares an empty serializable step type that adds no members to BaseStep.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.IO.Ports;
using DevelopmentLibraryServices;
		
namespace DLTestCase {
	[Serializable]
    public class CNone : BaseStep
    {

    }
}
