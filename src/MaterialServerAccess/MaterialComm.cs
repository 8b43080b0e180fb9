/*
 * Talks to a material server over TCP, using one connection per request. The command is serialized
 * to XML and sent as UTF-8, the sending side is shut down, and the whole reply is read until the
 * stream ends and is then deserialized. One 10-second token covers connecting, sending and reading
 * together, and any failure is logged and returns null. A fetched material list is also stamped
 * with the local time and saved through Utility.SaveMaterialInfo.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.IPC;

namespace OptiScoutSettingTool.MaterialServerAccess
{
    /// <summary>
    /// 素材サーバー通信(1要求につき1接続：コマンドをXMLで送信し、応答XMLを受信)
    /// </summary>
    public static class MaterialComm
    {
        /// <summary>
        /// 通信タイムアウト(ms)
        /// </summary>
        private const int TIMEOUT_MS = 10000;

        /// <summary>
        /// 素材一覧取得
        /// </summary>
        /// <param name="address">サーバーIPアドレス</param>
        /// <param name="port">ポート</param>
        /// <returns>素材情報(取得日時付き) / 通信できない場合はnull</returns>
        public static async Task<MaterialInfosWithDateTime?> GetMaterialList(IPAddress address, int port)
        {
            MaterialInfosWithDateTime? ret = await Request<OxfCmd_GetMaterialList, MaterialInfosWithDateTime>(address, port, new OxfCmd_GetMaterialList());
            if (ret != null)
            {
                // This is the local fetch time, not a server value; it is set before saving so the
                // saved data carries it.
                ret.GetDateTime = DateTime.Now;

                // 次回起動時に読み込む素材情報ファイルを保存
                try
                {
                    // A failed save, whether reported as false or thrown, is only logged, and the
                    // fetched list is still returned.
                    if (!Utility.SaveMaterialInfo(ret))
                    {
                        LogOut.Instance.LogWarn("MaterialInfos not saved.");
                    }
                }
                catch (Exception ex)
                {
                    LogOut.Instance.LogError(ex);
                }
            }
            return ret;
        }

        /// <summary>
        /// カット方法取得
        /// </summary>
        /// <param name="address">サーバーIPアドレス</param>
        /// <param name="port">ポート</param>
        /// <param name="cmd">カット方法取得コマンド</param>
        /// <returns>カット方法取得応答 / 通信できない場合はnull</returns>
        public static Task<OxfRes_GetMaterialMethod?> GetMaterialMethod(IPAddress address, int port, OxfCmd_GetMaterialMethod cmd)
        {
            return Request<OxfCmd_GetMaterialMethod, OxfRes_GetMaterialMethod>(address, port, cmd);
        }

        /// <summary>
        /// コマンド送信・応答受信
        /// </summary>
        private static async Task<TRes?> Request<TCmd, TRes>(IPAddress address, int port, TCmd cmd) where TRes : class
        {
            try
            {
                using CancellationTokenSource cts = new CancellationTokenSource(TIMEOUT_MS);
                using TcpClient client = new TcpClient(address.AddressFamily);
                await client.ConnectAsync(address, port, cts.Token);

                NetworkStream stream = client.GetStream();
                UTF8Encoding enc = new UTF8Encoding(false);
                await stream.WriteAsync(enc.GetBytes(Utility.SerializeXmlData(cmd)), cts.Token);
                // Shutting down the send side marks the end of the command; the reply is then read
                // to end of stream, so completion depends on the server closing the connection.
                client.Client.Shutdown(SocketShutdown.Send);

                using StreamReader reader = new StreamReader(stream, enc);
                string xml = await reader.ReadToEndAsync(cts.Token);
                return Utility.DeserializeXmlData<TRes>(xml);
            }
            catch (Exception ex)
            {
                LogOut.Instance.LogError(ex);
            }
            return null;
        }
    }
}
