/*
 * Plain record of one parameter difference: serial number, name, and a value with its axis on each
 * side. The full constructor only copies its six arguments into the fields.
 */
namespace Utility.ServoDataStructure
{
    public class DifParaData
    {
        public string SerialNumber;
        public string Name;
        public int RawData;
        public int RawAxis;
        public int ComparaData;
        public int ComparaAxis;

        public DifParaData()
        { }

        public DifParaData(string serialnumber,
            string name, int rawdata, int rawAxis, int comparadata, int comparaAxis)
        {
            SerialNumber = serialnumber;
            Name = name;
            RawData = rawdata;
            RawAxis = rawAxis;
            ComparaData = comparadata;
            ComparaAxis = comparaAxis;
        }
    }
}
