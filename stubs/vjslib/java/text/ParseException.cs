// Stand-in for the J# runtime (vjslib): java.text.ParseException.
namespace java.text
{
    public class ParseException : java.lang.Exception
    {
        public ParseException(string message, int errorOffset) : base(message) { }
    }
}
