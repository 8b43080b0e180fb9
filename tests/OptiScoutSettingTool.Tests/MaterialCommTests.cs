/*
 * Talks to a local server built by MaterialServerStub through MaterialComm. Each test gets a new
 * temporary data file holding two materials and a server on port 0, so the system picks a free
 * port, which is read back through Port. Dispose stops the listener and deletes the file. The
 * tests cover the material list, the cut methods looked up by Guid, and the null results when
 * nothing listens on the port.
 */
using System.Net;
using System.Net.Sockets;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.IPC;
using OptiScoutSettingTool.MaterialServerAccess;
using OptiScoutSettingTool.Stubs;
using Xunit;

namespace OptiScoutSettingTool
{
    public class MaterialCommTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file with a unique name, which the constructor then
        /// overwrites with the data.
        /// </summary>
        private readonly string _dataFile = Path.GetTempFileName();
        private readonly MaterialServerStub _server;

        public MaterialCommTests()
        {
            // Both materials are named PET and differ only in Guid, Thick and methods, so a lookup
            // that went by name could not tell them apart.
            File.WriteAllText(_dataFile, """
                [
                  { "Type": "Film", "Name": "PET", "Guid": "g-1", "Disctiption": "d", "Thick": "0.1", "Comment": "",
                    "Methods": [ { "Type": "CutContour", "Color": "FF0000" }, { "Type": "Crease", "Color": "0000FF" } ] },
                  { "Type": "Film", "Name": "PET", "Guid": "g-2", "Disctiption": "d", "Thick": "0.2", "Comment": "c",
                    "Methods": [ { "Type": "HalfCut", "Color": "00FF00" } ] }
                ]
                """);
            _server = new MaterialServerStub(0, _dataFile);
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_dataFile);
        }

        [Fact]
        public async Task MaterialListArrivesWithEveryMaterial()
        {
            // The server stamps GetDateTime with its own clock when it answers, after this moment
            // on the same machine, so the stamp must not be earlier.
            DateTime before = DateTime.Now;

            MaterialInfosWithDateTime? list = await MaterialComm.GetMaterialList(IPAddress.Loopback, _server.Port);

            Assert.NotNull(list);
            // The list keeps the order of the data file, g-1 then g-2.
            Assert.Equal(new[] { "g-1", "g-2" }, list.MaterialInfoDataList.Select(a => a.Guid));
            Assert.Equal(new[] { "0.1", "0.2" }, list.MaterialInfoDataList.Select(a => a.Thick));
            Assert.True(list.GetDateTime >= before);
        }

        [Fact]
        public async Task MethodsOfTheMaterialNamedByGuid()
        {
            var cmd = new OxfCmd_GetMaterialMethod { MaterialInfo = new MaterialInfoDataBase { Name = "PET", Guid = "g-1" } };

            OxfRes_GetMaterialMethod? res = await MaterialComm.GetMaterialMethod(IPAddress.Loopback, _server.Port, cmd);
            // The same command object is reused after the first call has finished, now with a Guid
            // the data file lacks.
            cmd.MaterialInfo.Guid = "unknown";
            OxfRes_GetMaterialMethod? none = await MaterialComm.GetMaterialMethod(IPAddress.Loopback, _server.Port, cmd);

            Assert.NotNull(res);
            Assert.Equal(new[] { ("CutContour", "FF0000"), ("Crease", "0000FF") }, res.MaterialMethodInfo.MaterialMethodList.Select(a => (a.Type, a.Color)));
            Assert.NotNull(none);
            // An unknown Guid still yields a response object, holding an empty method list rather
            // than null.
            Assert.Empty(none.MaterialMethodInfo.MaterialMethodList);
        }

        [Fact]
        public async Task NoServerGivesNull()
        {
            // Binding to port 0 and stopping at once gives a port on which nothing listens.
            // Connecting there fails, and both calls are expected to return null instead of
            // throwing.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            Assert.Null(await MaterialComm.GetMaterialList(IPAddress.Loopback, port));
            Assert.Null(await MaterialComm.GetMaterialMethod(IPAddress.Loopback, port, new OxfCmd_GetMaterialMethod()));
        }
    }
}
