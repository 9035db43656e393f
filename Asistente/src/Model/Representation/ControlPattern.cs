namespace Asistente.Model.Representation
{
    /// <summary>
    /// The kind of a control; ControlManager gives the DETs of each.
    /// </summary>
    public enum ControlPattern
    {
        PlainTextInput,
        PlainTextOutput,
        DropDownList,
        DropDownChooser,
        SmallSetSingleSelector,
        SmallSetMultipleSelector,
        DatePicker,
        DateRangeInput,
        CheckBox,
        RadioButton,
        SlideControl,
        CalculatedField,
        PatternEdit,
        StructuredEdit,
        Autocomplete
    }
}
