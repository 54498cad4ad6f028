// Stand-in for the E2010 network emulator's .NET API (eAirAccess.API): the root object and its
// connection, initialisation and technology members, as the CeAirAccess wrapper calls them.
using System;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    public partial class eAirAccessAPI
    {
    }
}
namespace eAirAccess.API.eAirAccess_APIData { }
namespace AirAccess4GAPI_ { }
