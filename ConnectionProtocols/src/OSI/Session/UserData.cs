/*
 * User data parameter group whose content is raw bytes, not PI units. GetContentBytes returns
 * userData directly, so the inherited GetBytes frames it with identifier and length, and Parse
 * fills userData instead of Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Session
{
    public class UserData : PGI//8.3.22
    {
        public override SpduPiPgi identificator => SpduPiPgi.PGI_UserData;

        //максимальая длина - 512, для concat>512
        public List<byte> userData { get; set; }

        public UserData()
        { }

        public UserData(List<byte> data)
        {
            // Data over 512 bytes keeps its first 512; Parse applies no such cap.
            userData = data.Count > 512 ? data.Take(512).ToList() : data;           
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            byte localIndex = 0;
            UInt16 length = Session.GetLength(ref localIndex, data.Skip(1).ToList());

            if (data.Count < 1 + localIndex + length)
            {
                message = $"{message}: {"Длина меньше чем указана"}";
                return false;
            }

            userData = data.Skip(1 + localIndex).Take(length).ToList();
            data = data.Skip(1 + localIndex + length).ToList();
            return true;
        }

        public override List<byte> GetContentBytes()
        {
            return userData;
        }
    }
}
