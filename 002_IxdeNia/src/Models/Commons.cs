/*
 * Carries one product name, which XmlSerializer maps to the product_name XML element.
 */
using System.Xml.Serialization;

namespace IxdeNia.Models
{
    public class Commons
    {
        public Commons() : base()
        {

        }

        [XmlElement(ElementName = "product_name")]
        public string product_name { get; set; }
    }
}
