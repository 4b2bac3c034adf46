/*
 * Holds status-register types and related parameter serials. ReadStatusRegisterTypeXml replaces
 * both lists with those from the object returned by the Comm.GetAutoTuneParas delegate.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class AutoTuneParas
    {
        [XmlArrayItem(typeof(ServoStatusRegister))]
        public List<ServoStatusRegister> AllRegisterTypes = new List<ServoStatusRegister>();
        public List<string> RelatedParas = new List<string>();

        public AutoTuneParas() { }

        public void ReadStatusRegisterTypeXml()
        {
            // Both file names are passed to the delegate, which decides how to use them. Its
            // result is used without a null check.
            AutoTuneParas temp = Comm.GetAutoTuneParas.Invoke("NewStatusRegister.xml", "StatusRegister.xml");
            AllRegisterTypes = temp.AllRegisterTypes;
            RelatedParas = temp.RelatedParas;
        }
    }
}
