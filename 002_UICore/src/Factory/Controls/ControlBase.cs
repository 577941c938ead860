/*
 * Defines the shared view-model base for generated controls and a variant that adds a label.
 * ControlBase holds the DynamicPropertyBase that stores the value, plus the validation rule and
 * the visibility, disabled and read-only state the view binds to. It forwards commit, update, read
 * and reset calls to that property. Setting Property triggers the PropertyInitialized hook, and
 * assigning Visible triggers UpdateAllowed; both are empty virtual methods that subclasses may
 * override. LabeledControlBase only adds a bindable LabelControl.
 */
using System.Windows;
using Jalterex.WPF.Base;
using UI.Core.Factory.DynamicProperties;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.Converters;
using UI.Core.EventMessenger;
using UI.Core.Factory.Controls.TableControls;

namespace UI.Core.Factory.Controls
{
    public abstract class LabeledControlBase : ControlBase
    {
        private LabelControl _labelControl;

        public LabelControl LabelControl
        {
            get { return _labelControl; }
            set
            {
                SetProperty(ref _labelControl, value);
            }
        }
    }

    public abstract class ControlBase : ViewModel
    {
        private DynamicPropertyBase _property;
        private string _validationRule;
        private Visibility _visibility;
        private bool _disabled;
        private bool _readOnly;

        public abstract ControlType ControlType { get; }

        public virtual void UpdateAllowed() { }

        public DynamicPropertyBase Property
        {
            get
            {
                return _property;
            }
            set
            {
                // PropertyInitialized is given to SetProperty as its callback, which lets
                // subclasses react when a property is assigned.
                SetProperty(ref _property, value, PropertyInitialized);
            }
        }

        public string ValidationRule
        {
            get
            {
                return _validationRule;
            }
            set
            {
                SetProperty(ref _validationRule, value);
            }
        }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                SetProperty(ref _visibility, value);
                // The check reads the field after SetProperty, and it runs on every assignment of
                // Visible, so allowed values are refreshed each time the control is shown.
                if (_visibility == Visibility.Visible)
                {
                    UpdateAllowed();
                }
            }
        }

        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                SetProperty(ref _disabled, value);
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                SetProperty(ref _readOnly, value);
            }
        }

        /// <summary>
        /// This method and the three below call Property directly, so Property must be assigned
        /// first or they throw NullReferenceException.
        /// </summary>
        public void CommitValue(object value)
        {
            Property.CommitValue(value);
        }

        public void UpdateValue(object value)
        {
            Property.UpdateValue(value);
        }

        public object GetModelValue()
        {
            return Property.GetValue();
        }

        public void ResetToDefault()
        {
            Property.ResetToDefault();
        }

        public virtual void PropertyInitialized() { }
    }
}
