/*
 * Checks that the view models take their starting values from a cut condition or settings object
 * in the chosen unit, and that Utility.DeepCopy carries values and validation errors into copies.
 * The unit is read from the shared DataManager.Instance, so a change made by one test would reach
 * the next. Dispose therefore puts a fresh PreferenseSetting back after every test.
 */
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.JsonAccess.Data;
using OptiScoutSettingTool.ViewModel;
using Xunit;

namespace OptiScoutSettingTool
{
    public class ViewModelTests : IDisposable
    {
        public void Dispose()
        {
            // Replacing the whole object, rather than only the Unit, undoes any setting a test has
            // changed.
            DataManager.Instance.PreferenseSetting = new PreferenseSetting();
        }

        /// <summary>
        /// The sizes are stored in millimetres and chosen as whole or half inches: 25.4 mm is 1
        /// inch, 127 mm is 5 and 12.7 mm is 0.5. Both theory rows therefore expect short strings.
        /// </summary>
        private static CutConditionParamJson CutCondition()
        {
            var cond = new CutConditionParamJson();
            cond.RegisterMarkInfo.RegisterMarkType = (int)RegisterMarkShape.Circle;
            cond.RegisterMarkInfo.RegisterMarkSize = 25.4;
            cond.RegisterMarkInfo.RegisterMarkMaxDistance = 127;
            cond.CodeInfo.CodeType = (int)CodeType.QRcode;
            cond.CodeInfo.CodeSize.Width = 12.7;
            cond.CodeInfo.CodePrintPosition.TopRight = true;
            return cond;
        }

        [Theory]
        [InlineData(Unit.Mm, "25.4", "127", "12.7")]
        [InlineData(Unit.Inch, "1", "5", "0.5")]
        public void OutputSettingStartsFromTheCutConditionInTheChosenUnit(Unit unit, string markSize, string addTerm, string codeSize)
        {
            DataManager.Instance.PreferenseSetting.Unit = unit;

            var model = new OutputSettingModel(CutCondition(), null);

            Assert.Equal((markSize, addTerm, codeSize), (model.RegisterMarkSize, model.RegisterMarkAddTerm, model.CodeSize));
            Assert.Equal(RegisterMarkShape.Circle, model.RegisterMarkType.Value);
            // The selected shape must be the very object from ChoicesRegisterMarkShape, where
            // Circle sits at index 5, not a new one with an equal Value.
            Assert.Same(model.ChoicesRegisterMarkShape[5], model.RegisterMarkType);
            Assert.Equal(CodeType.QRcode, model.CodeType.Value);
            Assert.True(model.CodePrintPosTR);
            Assert.False(model.CodePrintPosBL);
            // Copy counts start at 1 by 1 and spacing at 0, since the cut condition sets none of
            // them.
            Assert.Equal(("1", "1", "0", "0"), (model.CopyNumW, model.CopyNumH, model.CopySpaseW, model.CopySpaseH));
        }

        [Fact]
        public void OutputSettingCopyKeepsValuesAndErrors()
        {
            var model = new OutputSettingModel(CutCondition(), new AppFuncConditionJson { VisibleCodeSetting = false });

            // This copy is taken while no media is chosen. It still reports that error after the
            // model gets one, so copies do not share state with the model.
            OutputSettingModel noMedia = Utility.DeepCopy(model);
            model.MaterialMedia = "PET";
            model.MaterialThick = new MaterialInfoData { Name = "PET", Guid = "g-2", Thick = "0.2" };
            model.MaterialGetDate = new DateTime(2026, 12, 1);
            OutputSettingModel copy = Utility.DeepCopy(model);

            Assert.NotEmpty(noMedia.GetErrors(nameof(OutputSettingModel.MaterialMedia)));
            Assert.Empty(copy.GetErrors(nameof(OutputSettingModel.MaterialMedia)));
            Assert.Equal(("g-2", "0.2"), (copy.MaterialThick?.Guid, copy.MaterialThick?.Thick));
            Assert.Equal(new DateTime(2026, 12, 1), copy.MaterialGetDate);
            Assert.Equal(("25.4", RegisterMarkShape.Circle, CodeType.QRcode), (copy.RegisterMarkSize, copy.RegisterMarkType.Value, copy.CodeType.Value));
            // VisibleCodeSetting false comes from the AppFuncConditionJson passed in and survives
            // the copy.
            Assert.False(copy.VisibleCodeSetting);
        }

        [Fact]
        public void PreferencesCopyKeepsValuesAndErrors()
        {
            var setting = new PreferenseSetting { Unit = Unit.Inch, IPAddress = "127.0.0.1", Port = 50100 };
            var model = new PreferencesModel(setting, null);

            PreferencesModel noPath = Utility.DeepCopy(model);
            model.OutputPath = "C:\\out";
            PreferencesModel copy = Utility.DeepCopy(model);

            Assert.NotEmpty(noPath.GetErrors(nameof(PreferencesModel.OutputPath)));
            Assert.Empty(copy.GetErrors(nameof(PreferencesModel.OutputPath)));
            // The integer Port 50100 comes back as the text "50100", and the unit as the Value of
            // the UnitSetting choice.
            Assert.Equal((Unit.Inch, "127.0.0.1", "50100", "C:\\out"), (copy.UnitSetting.Value, copy.IPAddress, copy.Port, copy.OutputPath));
        }
    }
}
