/*
 * Turns a TableControl description into a header row and matching columns of cell controls;
 * Generators.GenerateControl builds each cell in table mode.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls.TableControls
{
    /// <summary>
    /// Table whose columns hold the controls of the table description, built as table controls,
    /// under one header per column.
    /// </summary>
    public class DynamicTableControl : ControlBase
    {
        public override ControlType ControlType => ControlType.DataGrid;

        /// <summary>
        /// The setter is private, and in the code shown only Create assigns it.
        /// </summary>
        public int PresetId { get; private set; }

        /// <summary>
        /// Headers[i] belongs to Columns[i], because Create adds one of each for every column, so
        /// the two lists always have the same count.
        /// </summary>
        public ObservableCollection<TableLabelControl> Headers { get; } = new ObservableCollection<TableLabelControl>();

        public ObservableCollection<ObservableCollection<ControlBase>> Columns { get; } = new ObservableCollection<ObservableCollection<ControlBase>>();

        public static DynamicTableControl Create(TableControl tableControl)
        {
            var control = new DynamicTableControl { PresetId = tableControl.PresetId };
            // A null Columns list counts as empty and gives a table with no headers or columns.
            foreach (var column in tableControl.Columns ?? new List<TableControlColumn>())
            {
                control.Headers.Add(new TableLabelControl(column.Name));
                // A null UiControls list gives an empty column, and cells for which
                // GenerateControl returns null are dropped: three descriptions with one null
                // result give a column of two cells.
                control.Columns.Add(new ObservableCollection<ControlBase>((column.UiControls ?? new List<UiControl>())
                    .Select(uiControl => Generators.GenerateControl(uiControl, isTableControl: true))
                    .Where(cell => cell != null)));
            }

            return control;
        }
    }
}
