/*
 * Groups embedded purchase data with a Commons block for XML serialization.
 */
using System.Xml.Serialization;

namespace IxdeNia.Models
{
    public class StyleResource
    {
        public StyleResource() : base()
        {
        }


        [XmlElement(ElementName = "embeddedPurchase")]
        public EmbeddedPurchase EmbeddedPurchases { get; set; }

        /// <summary>
        /// With no XmlElement attribute, XmlSerializer names this element Common, after the
        /// property.
        /// </summary>
        public Commons Common { get; set; }
    }
}
