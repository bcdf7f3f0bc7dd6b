using System.Collections.Generic;
using System.Linq;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Mobile network operators by PLMN (MCC and MNC written together, e.g. 25701).
    /// </summary>
    public class PLMNList
    {
        private readonly List<PLMN> _list = new List<PLMN>
        {
            new PLMN(25701, "A1", "Беларусь"),
            new PLMN(25702, "МТС", "Беларусь"),
            new PLMN(25704, "life:)", "Беларусь"),
            new PLMN(25001, "МТС", "Россия"),
            new PLMN(25002, "МегаФон", "Россия"),
            new PLMN(25020, "Tele2", "Россия"),
            new PLMN(25099, "Билайн", "Россия"),
            new PLMN(25501, "Vodafone", "Украина"),
            new PLMN(25503, "Киевстар", "Украина"),
            new PLMN(25506, "lifecell", "Украина"),
            new PLMN(40101, "Beeline", "Казахстан"),
            new PLMN(40102, "Kcell", "Казахстан"),
        };

        /// <summary>
        /// The operator of the PLMN; an unknown one is named by its number.
        /// </summary>
        public PLMN GetPLMNByPLMN(int plmn)
        {
            return _list.FirstOrDefault(x => x.Code == plmn) ?? new PLMN(plmn, plmn.ToString(), string.Empty);
        }
    }

    public class PLMN
    {
        public PLMN(int code, string name, string country)
        {
            Code = code;
            Name = name;
            Country = country;
        }

        public int Code { get; }
        public string Name { get; }
        public string Country { get; }
        public string FullName => Country.Length == 0 ? Name : Name + " (" + Country + ")";
    }
}
