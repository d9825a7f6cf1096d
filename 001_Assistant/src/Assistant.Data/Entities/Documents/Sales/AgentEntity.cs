/*
 * Holds an agent's ids, title, two registry code strings and a phone list, with a bounds-checked
 * phone lookup.
 */
namespace Assistant.Data.Entities.Documents.Sales
{
    public class AgentEntity
    {
        public AgentEntity(long id, long potamusAgentId, string title, string edrpou, string inn, string[] phones)
        {
            Id = id;
            PotamusAgentId = potamusAgentId;
            Title = title;
            Edrpou = edrpou;
            Inn = inn;
            Phones = phones;
        }

        /// <summary>
        /// Id is the only settable property, so it can be reassigned after construction; every
        /// other value stays as passed in.
        /// </summary>
        public long Id { get; set; }

        public long PotamusAgentId { get; }

        public string Title { get; }

        public string Edrpou { get; }

        public string Inn { get; }

        public string[] Phones { get; }

        /// <summary>
        /// Returns null when Phones is null or index is at or past its length, e.g. two phones and
        /// index 2; a negative index passes the check and the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetPhone(int index)
        {
            return Phones is not null && index < Phones.Length ? Phones[index] : null;
        }
    }
}
