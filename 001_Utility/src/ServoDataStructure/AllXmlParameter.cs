using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class AllXmlParameter
    {
        public string Name { get; set; }
        public string FileVersion { get; set; }

        public void ReadAllParaXml(string fileName)
        {
            // The delegate in Comm must be set before this is called, and its result is used
            // without a null check.
            AllXmlParameter temp = Comm.GetAllXmlParameter.Invoke(fileName);
            Name = temp.Name;
            FileVersion = temp.FileVersion;
            Paras = temp.Paras;
        }

        [XmlArrayItem(typeof(XMLParaItem))]
        public List<XMLParaItem> Paras = new List<XMLParaItem>();
    }
}
