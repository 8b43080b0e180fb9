/*
 * Six small classes, each pairing a required Name string with a value from
 * OptiScoutSettingTool.Common. The converters below read the Value property from
 * RegisterMarkShapeData and RegisterMarkSplitDirData instances.
 */
using OptiScoutSettingTool.Common;

namespace OptiScoutSettingTool.ViewModel
{
    public class RegisterMarkShapeData
    {
        /// <summary>
        /// Because Name is required, every object initializer must set it; leaving it out is a
        /// compile error.
        /// </summary>
        public required string Name { get; set; }
        public RegisterMarkShape Value { get; set; }
    }

    public class ColorData
    {
        public required string Name { get; set; }
        /// <summary>
        /// Unlike its sibling classes, this one calls its value property Color, so bindings must
        /// use that name.
        /// </summary>
        public ColorType Color { get; set; }
    }

    public class FillAroundTypeData
    {
        public required string Name { get; set; }
        public RegisterMarkFillAroundType Value { get; set; }
    }

    public class RegisterMarkSplitDirData
    {
        public required string Name { get; set; }
        public RegisterMarkSplitDir Value { get; set; }
    }
    public class CodeTypeData
    {
        public required string Name { get; set; }
        public CodeType Value { get; set; }
    }

    public class UnitData
    {
        public required string Name { get; set; }
        public Unit Value { get; set; }
    }
}
