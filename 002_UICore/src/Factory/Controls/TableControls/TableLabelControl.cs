using Configuration.Generator.Conventions;

namespace UI.Core.Factory.Controls.TableControls
{
    /// <summary>
    /// Plain text cell of a table, such as a column header.
    /// </summary>
    public class TableLabelControl : ControlBase
    {
        private string _text;

        public TableLabelControl(string text)
        {
            Text = text;
        }

        public override ControlType ControlType => ControlType.TableLabel;

        public string Text
        {
            get { return _text; }
            set
            {
                SetProperty(ref _text, value);
            }
        }
    }
}
