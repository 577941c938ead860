/*
 * Stores the id passed to the constructor in a private property, which XmlSerializer neither reads
 * nor writes.
 */
using System.Xml.Serialization;
using Jalterex.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels
{
    public sealed class SmsEvent
    {
        public SmsEvent(int smsEventId)
        {
            SmsEventId = smsEventId;
        }

        private int SmsEventId { get; set; }
    }
}
