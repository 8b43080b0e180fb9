/*
 * Builds the MAUI app with the Community Toolkit, after storing the first real command-line
 * argument as the data file path.
 */
using CommunityToolkit.Maui;
using OptiScoutSettingTool.Data;

namespace OptiScoutSettingTool;

public static class MauiProgram
{
    /// <summary>
    /// アプリ作成
    /// </summary>
    public static MauiApp CreateMauiApp()
    {
        // 起動引数：カットスポットカラーデータファイルのパス
        string[] args = Environment.GetCommandLineArgs();
        // args[0] is the program path, so with no further arguments the stored path is left
        // unchanged.
        if (args.Length > 1)
        {
            DataManager.Instance.ArgumentData.DataFilePath = args[1];
        }

        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit();

        return builder.Build();
    }
}
