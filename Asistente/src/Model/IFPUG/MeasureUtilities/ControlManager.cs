/*
 * Maps each control pattern to the number of Det it contributes, using one table for data
 * functions and another for transactional functions. The single instance is created on first
 * access to Instance. The two tables differ only for SmallSetMultipleSelector (0 against 2),
 * DateRangeInput (1 against 2) and CalculatedField (0 against 1). Any pattern missing from a
 * switch throws.
 */
using Asistente.Model.Representation;
using System;
namespace Asistente.Model.IFPUG.MeasureUtilities
{
    public class ControlManager
    {
        private static ControlManager _instance;
        public static ControlManager Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new ControlManager();
                }
                return ControlManager._instance;
            }
        }
        public int GetDetDataFunction(ControlPattern controlPattern)
        {
            switch (controlPattern)
            {
                case ControlPattern.PlainTextInput:
                    return 1;
                case ControlPattern.PlainTextOutput:
                    return 1;
                case ControlPattern.DropDownList:
                    return 1;
                case ControlPattern.DropDownChooser:
                    return 1;
                case ControlPattern.SmallSetSingleSelector:
                    return 1;
                case ControlPattern.SmallSetMultipleSelector:
                    // A multiple selector adds nothing to a data function's Det, while the
                    // transactional table counts it as 2.
                    return 0;
                case ControlPattern.DatePicker:
                    return 1;
                case ControlPattern.DateRangeInput:
                    // A date range counts once here but twice in the transactional table.
                    return 1;
                case ControlPattern.CheckBox:
                    return 1;
                case ControlPattern.RadioButton:
                    return 1;
                case ControlPattern.SlideControl:
                    return 1;
                case ControlPattern.CalculatedField:
                    // A calculated field adds no Det to a data function, yet counts 1 in a
                    // transactional function.
                    return 0;
                case ControlPattern.PatternEdit:
                    return 1;
                case ControlPattern.StructuredEdit:
                    return 1;
                case ControlPattern.Autocomplete:
                    return 1;
            }
            // Reached only for a pattern value not listed above.
            throw new NotImplementedException();
        }
        public int GetDetTransactionalFunction(ControlPattern pattern)
        {
            switch (pattern)
            {
                case ControlPattern.PlainTextInput:
                    return 1;
                case ControlPattern.PlainTextOutput:
                    return 1;
                case ControlPattern.DropDownList:
                    return 1;
                case ControlPattern.DropDownChooser:
                    return 1;
                case ControlPattern.SmallSetSingleSelector:
                    return 1;
                case ControlPattern.SmallSetMultipleSelector:
                    // Counted as 2 here, against 0 for a data function.
                    return 2;
                case ControlPattern.DatePicker:
                    return 1;
                case ControlPattern.DateRangeInput:
                    // Counted as 2 here, against 1 for a data function.
                    return 2;
                case ControlPattern.CheckBox:
                    return 1;
                case ControlPattern.RadioButton:
                    return 1;
                case ControlPattern.SlideControl:
                    return 1;
                case ControlPattern.CalculatedField:
                    return 1;
                case ControlPattern.PatternEdit:
                    return 1;
                case ControlPattern.StructuredEdit:
                    return 1;
                case ControlPattern.Autocomplete:
                    return 1;
            }
            // Reached only for a pattern value not listed above, as in the data-function table.
            throw new NotImplementedException();
        }
    }
}
