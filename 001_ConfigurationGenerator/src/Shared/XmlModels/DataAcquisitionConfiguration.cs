/*
 * Models a data acquisition section read from XML, turning each child element into a UiControl
 * whose ParameterId is stamped by its property setter. Apart from MinSpeedSource, every setter
 * passes a field index and a group index to PropertyIdCalulator.CalculatePropertyId together with
 * the StartId and Offset attributes, so those ids depend on both values being set first.
 * XmlSerializer reads an element's attributes before its child elements, which gives that order
 * during deserialization. The group index runs from 0x00 to 0x05 over Home, Roaming and Unknown,
 * each split into an OnStop group and a Moving group.
 */
using System.Xml.Serialization;
using Configuration.Generator.Utilities;

namespace Configuration.Generator.Shared.XmlModels
{
    /// <summary>
    /// With no ElementName given, XmlSerializer uses the class name, DataAcquisitionConfiguration,
    /// as the root element name.
    /// </summary>
    [XmlRoot]
    public sealed class DataAcquisitionConfiguration : ViewConfigurationBase
    {
        /// <summary>
        /// Base value passed as the third argument of CalculatePropertyId for every control except
        /// MinSpeedSource. Setters read it only at assignment time, so changing StartId afterwards
        /// does not recompute ids already stamped on stored controls.
        /// </summary>
        [XmlAttribute]
        public int StartId { get; set; }
        /// <summary>
        /// Passed as the fourth argument alongside StartId. The same timing rule applies: it must
        /// hold its final value before any dependent control is assigned, because each setter reads
        /// it only once.
        /// </summary>
        [XmlAttribute]
        public int Offset { get; set; }

        /// <summary>
        /// Backing fields let each setter stamp the id before storing the control, which an
        /// auto-property could not do.
        /// </summary>
        private UiControl _minSpeedSourceUiControl;
        /// <summary>
        /// The element name differs from the property name, so renaming the property leaves the XML
        /// format unchanged, while changing ElementName stops existing files with the old element
        /// name from populating this property.
        /// </summary>
        [XmlElement(ElementName = "MinSpeedSource")]
        public UiControl MinSpeedSourceUiControl
        {
            get { return _minSpeedSourceUiControl; }
            set
            {
                // A null value skips id assignment and just clears the stored control, so the
                // getter then returns null.
                if (value != null)
                {
                    // Uses fixed arguments instead of StartId and Offset, so this id is the same
                    // whatever attributes the XML carries and does not depend on attribute order.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x00, 0x2AFF, 0x00);
                }
                // Stores the instance the caller passed, so the id just written is also visible
                // through the caller's own reference.
                _minSpeedSourceUiControl = value;
            }
        }

        private UiControl _homeMinPeriodOnStopUiControl;
        /// <summary>
        /// Home OnStop group, group index 0x00. OnStop groups carry only fields 0x00, 0x04 and
        /// 0x05, while 0x01 to 0x03 appear only in the Moving groups.
        /// </summary>
        [XmlElement(ElementName = "HomeMinPeriodOnStop")]
        public UiControl HomeMinPeriodOnStopUiControl
        {
            get { return _homeMinPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // Field index 0x00 is the minimum period in all six groups. Example: StartId
                    // 100 and Offset 10 give CalculatePropertyId(0x00, 0x00, 100, 10); every group
                    // in this class shares that same StartId and Offset.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x00, StartId, Offset);
                }
                _homeMinPeriodOnStopUiControl = value;
            }
        }

        private UiControl _homeMinSavedRecordsOnStopUiControl;
        [XmlElement(ElementName = "HomeMinSavedRecordsOnStop")]
        public UiControl HomeMinSavedRecordsOnStopUiControl
        {
            get { return _homeMinSavedRecordsOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // Field index 0x04 is the minimum saved records. It is reused in every group,
                    // so only the second argument tells Home, Roaming and Unknown apart.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x00, StartId, Offset);
                }
                _homeMinSavedRecordsOnStopUiControl = value;
            }
        }

        private UiControl _homeSendPeriodOnStopUiControl;
        [XmlElement(ElementName = "HomeSendPeriodOnStop")]
        public UiControl HomeSendPeriodOnStopUiControl
        {
            get { return _homeSendPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // Field index 0x05 is the send period, paired here with group 0x00 to give
                    // (0x05, 0x00).
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x00, StartId, Offset);
                }
                _homeSendPeriodOnStopUiControl = value;
            }
        }

        private UiControl _homeMinPeriodMovingControl;
        /// <summary>
        /// Home Moving group, group index 0x01, which carries the full field range 0x00 to 0x05.
        /// </summary>
        [XmlElement(ElementName = "HomeMinPeriodMoving")]
        public UiControl HomeMinPeriodMovingControl
        {
            get { return _homeMinPeriodMovingControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x01) differs from the Home OnStop minimum period only in the second
                    // argument.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x01, StartId, Offset);
                }
                _homeMinPeriodMovingControl = value;
            }
        }

        private UiControl _homeMinDistanceMovingUiControl;
        [XmlElement(ElementName = "HomeMinDistanceMoving")]
        public UiControl HomeMinDistanceMovingUiControl
        {
            get { return _homeMinDistanceMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // Field index 0x01, the minimum distance, occurs only in Moving groups, as do
                    // 0x02 and 0x03 below.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x01, 0x01, StartId, Offset);
                }
                _homeMinDistanceMovingUiControl = value;
            }
        }

        private UiControl _homeMinAngleMovingUiControl;
        [XmlElement(ElementName = "HomeMinAngleMoving")]
        public UiControl HomeMinAngleMovingUiControl
        {
            get { return _homeMinAngleMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x02, 0x01): the minimum angle field of the Home Moving group.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x01, StartId, Offset);
                }
                _homeMinAngleMovingUiControl = value;
            }
        }

        private UiControl _homeMinSpeedDeltaMovingUiControl;
        [XmlElement(ElementName = "HomeMinSpeedDeltaMoving")]
        public UiControl HomeMinSpeedDeltaMovingUiControl
        {
            get { return _homeMinSpeedDeltaMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x03, 0x01): the minimum speed delta field of the Home Moving group.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x03, 0x01, StartId, Offset);
                }
                _homeMinSpeedDeltaMovingUiControl = value;
            }
        }

        private UiControl _homeMinSavedRecordsMovingUiControl;
        [XmlElement(ElementName = "HomeMinSavedRecordsMoving")]
        public UiControl HomeMinSavedRecordsMovingUiControl
        {
            get { return _homeMinSavedRecordsMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x04, 0x01) uses the same saved-records field index as the OnStop groups,
                    // shifted to group 0x01.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x01, StartId, Offset);
                }
                _homeMinSavedRecordsMovingUiControl = value;
            }
        }

        private UiControl _homeSendPeriodMovingUiControl;
        [XmlElement(ElementName = "HomeSendPeriodMoving")]
        public UiControl HomeSendPeriodMovingUiControl
        {
            get { return _homeSendPeriodMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x05, 0x01) closes the Home Moving group.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x01, StartId, Offset);
                }
                _homeSendPeriodMovingUiControl = value;
            }
        }

        private UiControl _roamingMinPeriodOnStopUiControl;
        /// <summary>
        /// Roaming repeats the Home layout with group index 0x02 for OnStop and 0x03 for Moving.
        /// Every (field, group) pair passed in this class is distinct.
        /// </summary>
        [XmlElement(ElementName = "RoamingMinPeriodOnStop")]
        public UiControl RoamingMinPeriodOnStopUiControl
        {
            get { return _roamingMinPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x02): the minimum period field moved to the Roaming OnStop group.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x02, StartId, Offset);
                }
                _roamingMinPeriodOnStopUiControl = value;
            }
        }

        private UiControl _roamingMinSavedRecordsOnStopUiControl;
        [XmlElement(ElementName = "RoamingMinSavedRecordsOnStop")]
        public UiControl RoamingMinSavedRecordsOnStopUiControl
        {
            get { return _roamingMinSavedRecordsOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x04, 0x02): saved records for Roaming OnStop.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x02, StartId, Offset);
                }
                _roamingMinSavedRecordsOnStopUiControl = value;
            }
        }

        private UiControl _roamingSendPeriodOnStopUiControl;
        [XmlElement(ElementName = "RoamingSendPeriodOnStop")]
        public UiControl RoamingSendPeriodOnStopUiControl
        {
            get { return _roamingSendPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x05, 0x02): send period for Roaming OnStop.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x02, StartId, Offset);
                }
                _roamingSendPeriodOnStopUiControl = value;
            }
        }

        private UiControl _roamingMinPeriodMovingControl;
        /// <summary>
        /// Roaming Moving group, group index 0x03, again with all six fields.
        /// </summary>
        [XmlElement(ElementName = "RoamingMinPeriodMoving")]
        public UiControl RoamingMinPeriodMovingControl
        {
            get { return _roamingMinPeriodMovingControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x03) starts the Roaming Moving fields.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x03, StartId, Offset);
                }
                _roamingMinPeriodMovingControl = value;
            }
        }

        private UiControl _roamingMinDistanceMovingUiControl;
        [XmlElement(ElementName = "RoamingMinDistanceMoving")]
        public UiControl RoamingMinDistanceMovingUiControl
        {
            get { return _roamingMinDistanceMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x01, 0x03): minimum distance for Roaming Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x01, 0x03, StartId, Offset);
                }
                _roamingMinDistanceMovingUiControl = value;
            }
        }

        private UiControl _roamingMinAngleMovingUiControl;
        [XmlElement(ElementName = "RoamingMinAngleMoving")]
        public UiControl RoamingMinAngleMovingUiControl
        {
            get { return _roamingMinAngleMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x02, 0x03): minimum angle for Roaming Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x03, StartId, Offset);
                }
                _roamingMinAngleMovingUiControl = value;
            }
        }

        private UiControl _roamingMinSpeedDeltaMovingUiControl;
        [XmlElement(ElementName = "RoamingMinSpeedDeltaMoving")]
        public UiControl RoamingMinSpeedDeltaMovingUiControl
        {
            get { return _roamingMinSpeedDeltaMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x03, 0x03): minimum speed delta for Roaming Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x03, 0x03, StartId, Offset);
                }
                _roamingMinSpeedDeltaMovingUiControl = value;
            }
        }

        private UiControl _roamingMinSavedRecordsMovingUiControl;
        [XmlElement(ElementName = "RoamingMinSavedRecordsMoving")]
        public UiControl RoamingMinSavedRecordsMovingUiControl
        {
            get { return _roamingMinSavedRecordsMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x04, 0x03): saved records for Roaming Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x03, StartId, Offset);
                }
                _roamingMinSavedRecordsMovingUiControl = value;
            }
        }

        private UiControl _roamingSendPeriodMovingUiControl;
        [XmlElement(ElementName = "RoamingSendPeriodMoving")]
        public UiControl RoamingSendPeriodMovingUiControl
        {
            get { return _roamingSendPeriodMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x05, 0x03) closes the Roaming Moving group.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x03, StartId, Offset);
                }
                _roamingSendPeriodMovingUiControl = value;
            }
        }

        private UiControl _unknownMinPeriodOnStopUiControl;
        /// <summary>
        /// Unknown uses group index 0x04 for OnStop and 0x05 for Moving, following the same field
        /// layout as Home and Roaming.
        /// </summary>
        [XmlElement(ElementName = "UnknownMinPeriodOnStop")]
        public UiControl UnknownMinPeriodOnStopUiControl
        {
            get { return _unknownMinPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x04): the minimum period for Unknown OnStop.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x04, StartId, Offset);
                }
                _unknownMinPeriodOnStopUiControl = value;
            }
        }

        private UiControl _unknownMinSavedRecordsOnStopUiControl;
        [XmlElement(ElementName = "UnknownMinSavedRecordsOnStop")]
        public UiControl UnknownMinSavedRecordsOnStopUiControl
        {
            get { return _unknownMinSavedRecordsOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x04, 0x04): saved records for Unknown OnStop.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x04, StartId, Offset);
                }
                _unknownMinSavedRecordsOnStopUiControl = value;
            }
        }

        private UiControl _unknownSendPeriodOnStopUiControl;
        [XmlElement(ElementName = "UnknownSendPeriodOnStop")]
        public UiControl UnknownSendPeriodOnStopUiControl
        {
            get { return _unknownSendPeriodOnStopUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x05, 0x04): send period for Unknown OnStop.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x04, StartId, Offset);
                }
                _unknownSendPeriodOnStopUiControl = value;
            }
        }

        private UiControl _unknownMinPeriodMovingControl;
        [XmlElement(ElementName = "UnknownMinPeriodMoving")]
        public UiControl UnknownMinPeriodMovingControl
        {
            get { return _unknownMinPeriodMovingControl; }
            set
            {
                if (value != null)
                {
                    // (0x00, 0x05) starts the Unknown Moving fields.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x00, 0x05, StartId, Offset);
                }
                _unknownMinPeriodMovingControl = value;
            }
        }

        private UiControl _unknownMinDistanceMovingUiControl;
        [XmlElement(ElementName = "UnknownMinDistanceMoving")]
        public UiControl UnknownMinDistanceMovingUiControl
        {
            get { return _unknownMinDistanceMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x01, 0x05): minimum distance for Unknown Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x01, 0x05, StartId, Offset);
                }
                _unknownMinDistanceMovingUiControl = value;
            }
        }

        private UiControl _unknownMinAngleMovingUiControl;
        [XmlElement(ElementName = "UnknownMinAngleMoving")]
        public UiControl UnknownMinAngleMovingUiControl
        {
            get { return _unknownMinAngleMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x02, 0x05): minimum angle for Unknown Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x02, 0x05, StartId, Offset);
                }
                _unknownMinAngleMovingUiControl = value;
            }
        }

        private UiControl _unknownMinSpeedDeltaMovingUiControl;
        [XmlElement(ElementName = "UnknownMinSpeedDeltaMoving")]
        public UiControl UnknownMinSpeedDeltaMovingUiControl
        {
            get { return _unknownMinSpeedDeltaMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x03, 0x05): minimum speed delta for Unknown Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x03, 0x05, StartId, Offset);
                }
                _unknownMinSpeedDeltaMovingUiControl = value;
            }
        }

        private UiControl _unknownMinSavedRecordsMovingUiControl;
        [XmlElement(ElementName = "UnknownMinSavedRecordsMoving")]
        public UiControl UnknownMinSavedRecordsMovingUiControl
        {
            get { return _unknownMinSavedRecordsMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x04, 0x05): saved records for Unknown Moving.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x04, 0x05, StartId, Offset);
                }
                _unknownMinSavedRecordsMovingUiControl = value;
            }
        }

        private UiControl _unknownSendPeriodMovingUiControl;
        [XmlElement(ElementName = "UnknownSendPeriodMoving")]
        public UiControl UnknownSendPeriodMovingUiControl
        {
            get { return _unknownSendPeriodMovingUiControl; }
            set
            {
                if (value != null)
                {
                    // (0x05, 0x05) is the highest pair in the grid. A new field or group needs a
                    // pair not already used in this class.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0x05, 0x05, StartId, Offset);
                }
                _unknownSendPeriodMovingUiControl = value;
            }
        }
    }
}
