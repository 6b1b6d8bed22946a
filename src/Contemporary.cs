/*
 * Holds one person read from a CSV line: name, relationship, birth and death years.
 */
namespace ContemporariesSheet
{
    public class Contemporary
    {
        public string FullName { get; set; }
        public string Relationship { get; set; }
        public int BirthYear { get; set; }
        public int DeathYear { get; set; }

    }
}
