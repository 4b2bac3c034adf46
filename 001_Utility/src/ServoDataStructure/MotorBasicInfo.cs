/*
 * Plain record of a motor's factory data. Rated and peak current are decimals; all other values
 * are strings.
 */
using System;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class MotorBasicInfo
    {
        public String Motormodel;
        public String Motorcode;
        public String Ratedspeed;
        public String Maxspeed;
        public decimal Ratedcurrent;
        public decimal Peakcurrent;
        public String Ratedtorque;
        public String Feedprecision;
    }
}
