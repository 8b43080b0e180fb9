// 素材サーバーのスタンドイン(stubs/)：本物の素材サーバーはここでは手に入らないため、
// データファイルの素材とカット方法を 127.0.0.1 で返す。
// 1要求につき1接続：コマンドXMLを送信終了まで受信し、応答XMLを返して切断する。
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using System.Xml.Serialization;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.IPC;

namespace OptiScoutSettingTool.Stubs
{
    /// <summary>
    /// 素材サーバーのスタンドイン
    /// </summary>
    public sealed class MaterialServerStub : IDisposable
    {
        /// <summary>
        /// データファイルの素材(カット方法付き)
        /// </summary>
        public class StubMaterial : MaterialInfoData
        {
            public List<MaterialMethod> Methods { get; set; } = new List<MaterialMethod>();
        }

        private readonly TcpListener _listener;
        private readonly List<StubMaterial> _materials;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="port">待ち受けポート(0:空きポート)</param>
        /// <param name="dataFile">素材データファイル(Json)</param>
        public MaterialServerStub(int port, string dataFile)
        {
            _materials = JsonSerializer.Deserialize<List<StubMaterial>>(File.ReadAllText(dataFile)) ?? new List<StubMaterial>();
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// 待ち受けポート
        /// </summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// 待ち受け開始
        /// </summary>
        public void Start()
        {
            _listener.Start();
            _ = Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    UTF8Encoding enc = new UTF8Encoding(false);
                    NetworkStream stream = client.GetStream();
                    using StreamReader reader = new StreamReader(stream, enc, false, 4096, true);
                    string request = await reader.ReadToEndAsync();
                    await stream.WriteAsync(enc.GetBytes(Answer(request)));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// コマンドに対する応答XML(不明なコマンドは空)
        /// </summary>
        private string Answer(string request)
        {
            switch (XDocument.Parse(request).Root?.Name.LocalName)
            {
                case nameof(OxfCmd_GetMaterialList):
                    return Serialize(new MaterialInfosWithDateTime
                    {
                        GetDateTime = DateTime.Now,
                        MaterialInfoDataList = _materials.Select(a => new MaterialInfoData
                        {
                            Type = a.Type,
                            Name = a.Name,
                            Guid = a.Guid,
                            Disctiption = a.Disctiption,
                            Thick = a.Thick,
                            Comment = a.Comment,
                        }).ToList(),
                    });
                case nameof(OxfCmd_GetMaterialMethod):
                    var cmd = (OxfCmd_GetMaterialMethod?)new XmlSerializer(typeof(OxfCmd_GetMaterialMethod)).Deserialize(new StringReader(request));
                    StubMaterial? material = _materials.FirstOrDefault(a => a.Guid == cmd?.MaterialInfo.Guid);
                    OxfRes_GetMaterialMethod res = new OxfRes_GetMaterialMethod();
                    res.MaterialMethodInfo.MaterialMethodList = material?.Methods ?? new List<MaterialMethod>();
                    return Serialize(res);
                default:
                    return string.Empty;
            }
        }

        private static string Serialize<T>(T data)
        {
            using StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, data);
            return writer.ToString();
        }
    }
}
