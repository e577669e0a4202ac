// Stand-in for the obfuscator's string table, which the obfuscator injects into the shipped
// assembly. Its strings stay hidden: this decodes nothing and holds none of them. It gives the id
// back as text, so the code runs and a request that needs a hidden string ends in the code's own
// failure path.
namespace vJiGl01UUJfXfNWas3
{
    public static class DyyVDbaRvM1YfIq9il
    {
        public static string KX0HrYNeb(int id) => id.ToString();
    }
}
