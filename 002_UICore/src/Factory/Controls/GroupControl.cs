/*
 * Container control that holds child controls and an orientation for laying them out; replacing
 * either raises change notification, so a bound view updates.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Configuration.Generator.Conventions;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// Untitled group of nested controls, laid out along Orientation.
    /// </summary>
    public class GroupControl : ControlBase
    {
        /// <summary>
        /// Starts empty, and callers add the children after construction.
        /// </summary>
        private ObservableCollection<ControlBase> _controls = new ObservableCollection<ControlBase>();
        private Orientation _orientation;

        /// <summary>
        /// Orientation is set through the property rather than the field, so the change
        /// notification runs during construction too.
        /// </summary>
        public GroupControl(Orientation orientation)
        {
            Orientation = orientation;
        }

        public override ControlType ControlType => ControlType.Group;

        public ObservableCollection<ControlBase> Controls
        {
            get { return _controls; }
            set
            {
                SetProperty(ref _controls, value);
            }
        }

        /// <summary>
        /// A System.Windows.Controls value, either Horizontal or Vertical.
        /// </summary>
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                SetProperty(ref _orientation, value);
            }
        }
    }
}
