/*
 * Plain data holder for a country, carrying only a settable name.
 */
namespace ValriRex.Bo
{
    public class Country
    {
        public string Name { get; set; }

        public Country()
        {
        }

        public Country(string name) : this()
        {
            Name = name;
        }
    }
}
