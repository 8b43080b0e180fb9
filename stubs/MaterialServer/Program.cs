// 素材サーバーのスタンドイン(stubs/)：dotnet run --project stubs/MaterialServer -- <port> <data file>
using OptiScoutSettingTool.Stubs;

if (args.Length < 2 || !int.TryParse(args[0], out int port))
{
    Console.Error.WriteLine("usage: MaterialServer <port> <data file>");
    return 1;
}

using MaterialServerStub server = new MaterialServerStub(port, args[1]);
server.Start();
Console.WriteLine($"Material server stand-in listening on 127.0.0.1:{server.Port}");

TaskCompletionSource stop = new TaskCompletionSource();
Console.CancelKeyPress += (sender, e) =>
{
    e.Cancel = true;
    stop.TrySetResult();
};
await stop.Task;
return 0;
