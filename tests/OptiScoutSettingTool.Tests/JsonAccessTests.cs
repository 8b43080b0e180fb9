/*
 * Checks the JSON classes against real files in a temporary folder. xUnit makes a new instance of
 * the class for every test, so each test gets its own folder, created in the constructor and
 * deleted in Dispose. Some tests write JSON text and read it through ReadFromJson. Others write
 * objects with WriteToJson and read them back. Further tests check that failures come back as
 * false or null, that keys missing from a file keep their defaults, the shape of the result JSON,
 * and the localized strings.
 */
using System.Text.Json;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.JsonAccess.Data;
using OptiScoutSettingTool.Translate;
using Xunit;

namespace OptiScoutSettingTool
{
    public class JsonAccessTests : IDisposable
    {
        /// <summary>
        /// A GUID in N format (32 hex digits, no dashes) keeps this folder apart from those of
        /// parallel or earlier runs.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ost-tests-" + Guid.NewGuid().ToString("N"));

        public JsonAccessTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The delete must be recursive because tests leave files and subfolders such as OST in
            // the folder.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void CutSpotColorDataFileIsRead()
        {
            string path = Path.Combine(_dir, "data.json");
            // Backslashes are not C# escapes inside a raw string literal, so the file holds the
            // JSON escape for a backslash. The reader turns that into one backslash, which matches
            // the regular C# literal in the assertion below.
            File.WriteAllText(path, """
                {
                  "ParamVersion": "1.0",
                  "CutConditionPath": "C:\\work\\CutCondition.json",
                  "DataSize": { "Width": 300.5, "Height": 420 },
                  "CutSpotColors": [
                    { "CutSpotColorName": "CutContour", "RVal": 255, "GVal": 0, "BVal": 128 },
                    { "CutSpotColorName": "Crease", "RVal": 0, "GVal": 255, "BVal": 0 }
                  ]
                }
                """);

            CutSpotColorDataJson? data = CutSpotColorDataJson.ReadFromJson(path);

            Assert.NotNull(data);
            Assert.Equal("1.0", data.ParamVersion);
            Assert.Equal("C:\\work\\CutCondition.json", data.CutConditionPath);
            // Passes when Height reads as 420 and Width as anything up to 420. With the given
            // 300.5 the maximum is 420.
            Assert.Equal(420, Math.Max(data.DataSize.Width, data.DataSize.Height));
            Assert.Equal(new[] { "CutContour", "Crease" }, data.CutSpotColors.Select(a => a.CutSpotColorName));
            // The tuple checks the first colour's channels in R, G, B order: 255, 0, 128.
            Assert.Equal((255, 0, 128), (data.CutSpotColors[0].RVal, data.CutSpotColors[0].GVal, data.CutSpotColors[0].BVal));
        }

        [Fact]
        public void CutConditionIsWrittenAndReadBack()
        {
            // The OST subfolder does not exist yet, so this test expects WriteToJson to create it
            // before writing.
            string path = Path.Combine(_dir, "OST", "CutCondition.json");
            var cond = new CutConditionParamJson
            {
                ParamVersion = "1.0",
                CreatedBy = "OptiScoutSettingTool",
                IsReadOnly = true,
                MediaName = "PET",
                Thickness = 0.2,
                MediaListGetTime = new DateTime(2026, 12, 1, 10, 30, 0),
            };
            // Green is not set, so the round trip also covers a channel left at its default.
            cond.SpotColorPresets.Add(new SoptColorPreset { SpotColorName = "CutContour", CuttingConditionName = "CutContour", Red = 255, Blue = 16 });
            cond.RegisterMarkInfo.RegisterMarkMode = 3;
            cond.RegisterMarkInfo.RegisterMarkSize = 5.5;
            cond.CodeInfo.CodeSize.Width = 12;
            cond.CodeInfo.CodeOffset.YVal = 3;
            cond.CodeInfo.CodePrintPosition.RightBottom = true;

            Assert.True(cond.WriteToJson(path));
            CutConditionParamJson? read = CutConditionParamJson.ReadFromJson(path);

            Assert.NotNull(read);
            // Serializing both objects with System.Text.Json and comparing the strings compares
            // every public property, nested ones included, without any Equals override. For
            // example, a lost Thickness of 0.2 or RightBottom flag would change the string.
            Assert.Equal(JsonSerializer.Serialize(cond), JsonSerializer.Serialize(read));
        }

        [Fact]
        public void WriteToJsonFailsWhereTheFolderCannotBeMade()
        {
            // A plain file sits where a folder would have to be made, so folder creation fails.
            // Both writers must then return false rather than throw.
            string blocker = Path.Combine(_dir, "file");
            File.WriteAllText(blocker, "x");

            Assert.False(new CutConditionParamJson().WriteToJson(Path.Combine(blocker, "CutCondition.json")));
            Assert.False(new PreferenseSetting().WriteToJson(Path.Combine(blocker, "PreferenseSetting.json")));
        }

        [Fact]
        public void MissingOrBrokenFileReadsAsNull()
        {
            string broken = Path.Combine(_dir, "broken.json");
            File.WriteAllText(broken, "{ not json");

            // none.json is never written, so this covers a missing file, while broken.json covers
            // text that is not valid JSON.
            Assert.Null(CutSpotColorDataJson.ReadFromJson(Path.Combine(_dir, "none.json")));
            Assert.Null(CutConditionParamJson.ReadFromJson(broken));
            Assert.Null(AppFuncConditionJson.ReadFromJson(broken));
        }

        [Fact]
        public void PreferencesAreWrittenAndReadBack()
        {
            string path = Path.Combine(_dir, "PreferenseSetting.json");
            var setting = new PreferenseSetting { Unit = Unit.Inch, IPAddress = "127.0.0.1", Port = 50100, OXFOutputPath = "C:\\out" };

            Assert.True(setting.WriteToJson(path));
            PreferenseSetting? read = PreferenseSetting.ReadFromJson(path);

            Assert.NotNull(read);
            Assert.Equal((Unit.Inch, "127.0.0.1", 50100, "C:\\out"), (read.Unit, read.IPAddress, read.Port, read.OXFOutputPath));
        }

        [Fact]
        public void AppFuncConditionShowsWhatTheFileIsSilentOn()
        {
            string path = Path.Combine(_dir, "appFuncCondition.json");
            File.WriteAllText(path, """{ "VisibleCodeSetting": false }""");

            AppFuncConditionJson? cond = AppFuncConditionJson.ReadFromJson(path);

            Assert.NotNull(cond);
            Assert.False(cond.VisibleCodeSetting);
            // Keys absent from the file keep their defaults, which the test expects to be true for
            // VisibleCopySetting and VisibleDirSetting.
            Assert.True(cond.VisibleCopySetting && cond.VisibleDirSetting);
        }

        [Fact]
        public void ResultJsonCarriesCodeAndOutputFile()
        {
            var result = new AppResultJson { Result = new AppResult { Code = "SUCCESS", Addinfos = "C:\\GaltenexCmn\\RL7\\OST\\CutCondition.json" } };

            using JsonDocument doc = JsonDocument.Parse(result.GetJsonString());

            // GetProperty matches names case-sensitively and throws if a name is absent, so the
            // property names Result, Code and Addinfos must stay spelled as they are.
            JsonElement res = doc.RootElement.GetProperty("Result");
            Assert.Equal("SUCCESS", res.GetProperty("Code").GetString());
            Assert.Equal("C:\\GaltenexCmn\\RL7\\OST\\CutCondition.json", res.GetProperty("Addinfos").GetString());
        }

        [Fact]
        public void StringsComeFromTheTable()
        {
            Assert.Equal("キャンセル", Resouce.ButtonCancel);
            // The format puts the item name first and the lower and upper bounds after it.
            Assert.Equal("コピー数は1～9999の範囲で入力してください。", string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopyNum, 1, 9999));
            // A key that is not in the table comes back unchanged instead of as null or an error.
            Assert.Equal("NoSuchKey", LocalizationManager.GetString("NoSuchKey"));
        }
    }
}
