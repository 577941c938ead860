/*
 * Models one IO entry read from XML. Each child control's setter stamps ParameterId from the
 * entry's IoId or SmsEventId through PropertyIdCalulator.CalculatePropertyId, always with a zero
 * fourth argument. XmlSerializer reads attributes before child elements, so IoId and SmsEventId
 * are already set when the controls arrive; if code sets a control before the ids, that control
 * keeps ids computed from the old values. HighLevel and LowLevel are linked, because each also
 * records the id the other control receives.
 */
using System.Xml.Serialization;
using Configuration.Generator.Utilities;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IoItem
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Third argument for Priority, Operand, HighLevel, LowLevel, EventOnly, AveragingConstant,
        /// CanType, DataMask and CanId.
        /// </summary>
        [XmlAttribute]
        public int IoId { get; set; }

        [XmlAttribute]
        public string Units { get; set; }

        /// <summary>
        /// Used directly as the argument for the Text control, and reduced by 1000 for the Phone
        /// control.
        /// </summary>
        [XmlAttribute]
        public int SmsEventId { get; set; }

        private UiControl _priorityUiControl;
        [XmlElement(ElementName = "Priority")]
        public UiControl PriorityUiControl
        {
            get { return _priorityUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x00) with IoId are the same arguments CanTypeControl uses, so the
                    // two controls get identical inputs.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x00, IoId, 0x00);
                }
                _priorityUiControl = value;
            }
        }

        private UiControl _operandUiControl;
        [XmlElement(ElementName = "Operand")]
        public UiControl OperandUiControl
        {
            get { return _operandUiControl; }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x01, 0x00, IoId, 0x00);
                }
                _operandUiControl = value;
            }
        }

        private UiControl _highLevelUiControl;
        [XmlElement(ElementName = "HighLevel")]
        public UiControl HighLevelUiControl
        {
            get { return _highLevelUiControl; }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x00, IoId, 0x00);
                    // MinId is set to the id LowLevelUiControl receives as its ParameterId (field
                    // 0x03). Because both values are computed from IoId, the link holds whichever
                    // of the two controls is set first.
                    value.MinId = PropertyIdCalulator.CalculatePropertyId(0x03, 0x00, IoId, 0x00);
                }
                _highLevelUiControl = value;
            }
        }

        private UiControl _lowLevelUiControl;
        [XmlElement(ElementName = "LowLevel")]
        public UiControl LowLevelUiControl
        {
            get { return _lowLevelUiControl; }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x03, 0x00, IoId, 0x00);
                    // Mirror of HighLevel: MaxId is the id HighLevelUiControl receives as its
                    // ParameterId (field 0x02).
                    value.MaxId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x00, IoId, 0x00);
                }
                _lowLevelUiControl = value;    
            }
        }

        private UiControl _eventOnlyUiControl;
        [XmlElement(ElementName = "EventOnly")]
        public UiControl EventOnlyUiControl
        {
            get { return _eventOnlyUiControl; }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x00, IoId, 0x00);
                }
                _eventOnlyUiControl = value;
            }
        }

        private UiControl _averagingConstantUiControl;
        [XmlElement(ElementName = "AveragingConstant")]
        public UiControl AveragingConstantUiControl 
        {
            get { return _averagingConstantUiControl; }
            set 
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x00, IoId, 0x00);
                }
                _averagingConstantUiControl = value;
            }
        }

        private UiControl _phoneUiControl;
        [XmlElement(ElementName = "Phone")]
        public UiControl PhoneUiControl
        {
            get { return _phoneUiControl; }
            set 
            {
                if (value != null)
                {
                    // Example: SmsEventId 1007 gives a third argument of 7. A SmsEventId below
                    // 1000 yields a negative argument, which is passed on unchanged.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0, 0, SmsEventId - 1000, 0);
                }
                _phoneUiControl = value;
            }
        }

        private UiControl _textUiControl;
        [XmlElement(ElementName = "Text")]
        public UiControl TextUiControl
        {
            get { return _textUiControl; }
            set
            {
                if(value != null)
                {
                    // Uses SmsEventId unchanged, so for SmsEventId 1007 Text gets 1007 as its
                    // third argument while Phone gets 7.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x00, SmsEventId, 0x00);
                }
                _textUiControl = value;
            }
        }

        private UiControl _canTypeUiControl;

        [XmlElement(ElementName = "CanType")]
        public UiControl CanTypeControl
        {
            get { return _canTypeUiControl;  }
            set
            {
                if (value != null)
                {
                    // Same arguments as PriorityUiControl. DataMask and CanId below likewise match
                    // the arguments of Operand and HighLevel.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x00, IoId, 0x00);
                }
                _canTypeUiControl = value;
            }
        }

        private UiControl _dataMaskUiControl;

        [XmlElement(ElementName = "DataMask")]
        public UiControl DataMaskControl
        {
            get { return _dataMaskUiControl;  }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x01, 0x00, IoId, 0x00);
                }
                _dataMaskUiControl = value;
            }
        }

        private UiControl _canIdUiControl;

        [XmlElement(ElementName = "CanId")]
        public UiControl CanIdControl
        {
            get { return _canIdUiControl;  }
            set
            {
                if (value != null)
                {
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x00, IoId, 0x00);
                }
                _canIdUiControl = value;
            }
        }
    }
}
