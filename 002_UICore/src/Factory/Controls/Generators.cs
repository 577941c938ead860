/*
 * Turns UiControl descriptions into control view models. GenerateControl picks a type with
 * DetectControlType and calls the matching factory. For group boxes and groups it recurses through
 * GenerateNestedControls. It then wires visibility and enable dependencies through the messenger.
 * GenerateControls and GenerateNestedControls both walk a list of descriptions and keep only
 * non-null results. The four converters are static and shared by every subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.Converters;
using UI.Core.EventMessenger;
using UI.Core.Factory.Controls.TableControls;

namespace UI.Core.Factory.Controls
{
    public static class Generators
    {
        /// <summary>
        /// One instance of each converter serves all subscriptions made by SetVisibilityDependency.
        /// </summary>
        private static readonly ControlVisibilityConverter ControlVisibilityConverter = new ControlVisibilityConverter();
        private static readonly ControlInvisibilityConverter ControlInvisibilityConverter = new ControlInvisibilityConverter();
        private static readonly EnableControlConverter EnableControlConverter = new EnableControlConverter();
        private static readonly DisableControlConverter DisableControlConverter = new DisableControlConverter();

        public static ObservableCollection<ControlBase> GenerateControls(ICollection<UiControl> uiControls)
        {
            // The list is sized to the input count. Descriptions that yield no control are
            // dropped, so the result can be shorter than the input.
            ICollection<ControlBase> controls = new List<ControlBase>(uiControls.Count);

            foreach (var uiControl in uiControls)
            {
                var control = GenerateControl(uiControl);
                // Null results come from types with no case in GenerateControl's switch, such as
                // Button or Series, which DetectControlType can return.
                if (control != null)
                {
                    controls.Add(control);
                }
            }

            return new ObservableCollection<ControlBase>(controls);
        }

        /// <summary>
        /// Same walk as GenerateControls; used for the children of GroupBox and Group controls.
        /// </summary>
        public static ObservableCollection<ControlBase> GenerateNestedControls(ICollection<UiControl> uiControls)
        {
            ICollection<ControlBase> controls = new List<ControlBase>(uiControls.Count);

            foreach (var uiControl in uiControls)
            {
                var control = GenerateControl(uiControl);
                if (control != null)
                {
                    controls.Add(control);
                }
            }

            return new ObservableCollection<ControlBase>(controls);
        }

        /// <summary>
        /// isTableControl reaches only the StateSwitch and StateSwitchMasked factories; every other
        /// type ignores it.
        /// </summary>
        public static ControlBase GenerateControl(UiControl uiControl, bool isTableControl = false)
        {
            ControlBase control = null;

            // A type with no matching case leaves control null, and SetVisibilityDependency is
            // still called with that null.
            switch (DetectControlType(uiControl))
            {
                case ControlType.GroupBox:
                    {
                        // Children are generated recursively from NestedControls, so the nesting
                        // depth follows the configuration.
                        control = new GroupBoxControl(uiControl.GroupName, uiControl.Orientation) { Controls = GenerateNestedControls(uiControl.NestedControls), };
                    }
                    break;
                case ControlType.TextBox:
                case ControlType.Mac:
                case ControlType.Pin:
                    {
                        control = TextBoxControl.Create(uiControl);
                    }
                    break;
                case ControlType.Label:
                    {
                        control = LabelControl.Create(uiControl);
                    }
                    break;
                case ControlType.StateSwitch:
                    {
                        control = StateSwitchControl.Create(uiControl, isTableControl);
                    }
                    break;
                case ControlType.StateSwitchMasked:
                    {
                        control = StateSwitchMaskedControl.Create(uiControl, isTableControl);
                    }
                    break;
                case ControlType.IntegerUpDown:
                    {
                        control = IntegerUpDownControl.Create(uiControl);
                    }
                    break;
                case ControlType.DoubleUpDown:
                    {
                        control = DoubleUpDownControl.Create(uiControl);
                    }
                    break;
                case ControlType.List:
                    {
                        control = ListControl.Create(uiControl);
                    }
                    break;
                case ControlType.Lls:
                    {
                        control = LlsControl.Create(uiControl);
                    }
                    break;
                case ControlType.DropDownList:
                    {
                        control = ComboBoxControl.Create(uiControl);
                    }
                    break;
                case ControlType.BitMask:
                    {
                        control = BitMaskControl.Create(uiControl);
                    }
                    break;
                case ControlType.DataGrid:
                    {
                        // The grid is built from NestedTable alone; none of the UiControl's other
                        // fields are passed.
                        control = DynamicTableControl.Create(uiControl.NestedTable);
                    }
                    break;
                case ControlType.MaskedTextBox:
                    {
                        control = TextBoxMaskedControl.Create(uiControl);
                    }
                    break;
                case ControlType.TableLabel:
                    {
                        control = new TableLabelControl(uiControl.Label);
                    }
                    break;
                case ControlType.Group:
                    {
                        control = new GroupControl(uiControl.Orientation) { Controls = GenerateNestedControls(uiControl.NestedControls), };
                    }
                    break;
            }

            SetVisibilityDependency(uiControl, control);

            return control;
        }

        /// <summary>
        /// Nothing is subscribed unless VisibilityDependOnId is positive. All four rules listen to
        /// that same id. Each non-empty values string adds one subscription with its own converter
        /// and value list. The two visibility rules target Visibility and the two enable rules
        /// target Disabled. For example, id 5 with VisibilityDependOnValues and DisableOnValues set
        /// gives two subscriptions on id 5.
        /// </summary>
        public static void SetVisibilityDependency(UiControl uiControl, ControlBase control)
        {
            if (uiControl.VisibilityDependOnId <= 0)
                return;

            if (!string.IsNullOrEmpty(uiControl.VisibilityDependOnValues))
                Messenger.Instance.Subscribe(control, x => x.Visibility, uiControl.VisibilityDependOnId, ControlVisibilityConverter, uiControl.VisibilityDependOnValues);

            if (!string.IsNullOrEmpty(uiControl.InvisibilityDependOnValues))
                Messenger.Instance.Subscribe(control, x => x.Visibility, uiControl.VisibilityDependOnId, ControlInvisibilityConverter, uiControl.InvisibilityDependOnValues);

            if (!string.IsNullOrEmpty(uiControl.EnableOnValues))
                Messenger.Instance.Subscribe(control, x => x.Disabled, uiControl.VisibilityDependOnId, EnableControlConverter, uiControl.EnableOnValues);

            if (!string.IsNullOrEmpty(uiControl.DisableOnValues))
                Messenger.Instance.Subscribe(control, x => x.Disabled, uiControl.VisibilityDependOnId, DisableControlConverter, uiControl.DisableOnValues);
        }


        /// <summary>
        /// Checks run in order and the first match wins. A NestedTable outranks even an explicit
        /// ControlType. An explicit type other than Automatic is next. Then come Action, List,
        /// Series, GroupName, Collection, the parameter type names, and finally the Min/Max rules.
        /// </summary>
        public static ControlType DetectControlType(UiControl uiControl)
        {
            if (uiControl.NestedTable != null)
            {
                return ControlType.DataGrid;
            }

            if (uiControl.ControlType != ControlType.Automatic)
            {
                return uiControl.ControlType;
            }

            if (!string.IsNullOrEmpty(uiControl.Action))
            {
                return ControlType.Button;
            }

            if (!string.IsNullOrEmpty(uiControl.List))
            {
                return ControlType.List;
            }

            if (!string.IsNullOrEmpty(uiControl.Series))
            {
                return ControlType.Series;
            }

            if (!string.IsNullOrEmpty(uiControl.GroupName))
            {
                return ControlType.GroupBox;
            }

            // A Collection with a CollectionConfiguration gives StateSwitch when Mask is empty and
            // StateSwitchMasked otherwise. A Collection without a configuration falls through to
            // the type checks.
            if (!string.IsNullOrEmpty(uiControl.Collection) && uiControl.CollectionConfiguration != null && string.IsNullOrEmpty(uiControl.CollectionConfiguration.Mask))
            {
                return ControlType.StateSwitch;
            }

            if (!string.IsNullOrEmpty(uiControl.Collection) && uiControl.CollectionConfiguration != null && !string.IsNullOrEmpty(uiControl.CollectionConfiguration.Mask))
            {
                return ControlType.StateSwitchMasked;
            }

            // Type names are compared case-insensitively, so "String" and "STRING" both give
            // TextBox.
            if (string.Equals(uiControl.ParameterType, "string", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.TextBox;
            }

            if (string.Equals(uiControl.ParameterType, "mac", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.Mac;
            }

            if (string.Equals(uiControl.ParameterType, "pin", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.Pin;
            }

            if (string.Equals(uiControl.ParameterType, "lls", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.Lls;
            }

            // Only Min = Max = 0 with MinId and MaxId both 0 gives TextBox. For example, Min = Max
            // = 5 skips the inner check and continues.
            if (uiControl.Min.Equals(uiControl.Max))
            {
                if (uiControl.Min.Equals(0d) && uiControl.MinId == 0 && uiControl.MaxId == 0)
                {
                    return ControlType.TextBox;
                }
            }

            // A "double" parameter with distinct limits gives DoubleUpDown; a "double" with Min =
            // Max = 0 and no ids has already become TextBox.
            if (!uiControl.Min.Equals(uiControl.Max) && string.Equals(uiControl.ParameterType, "double", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.DoubleUpDown;
            }

            // This check runs after the range tests, so a bitmask with Min = Max = 0 and no ids
            // becomes TextBox instead.
            if (string.Equals(uiControl.ParameterType, "bitmask", StringComparison.OrdinalIgnoreCase))
            {
                return ControlType.BitMask;
            }

            // Everything left becomes IntegerUpDown, including "double" with equal nonzero limits,
            // such as Min = Max = 5.
            return ControlType.IntegerUpDown;
        }
    }
}
