// Stand-in for the data client front panel (DataClientFrontPan): the version of the data client
// software it reports for the server, controller and client PCs when a test gives none; the three
// are this one stand-in, so they match.
namespace DataClientFrontPan
{
    public partial class DataClient
    {
        static readonly string Version = typeof(DataClient).Assembly.GetName().Version.ToString();
    }
}
