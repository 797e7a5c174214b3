/*
 * Parses the JSON file named by the first argument and prints it, or a notice when the parser
 * returns null; either wrapped exception kind prints its message and yields exit code 1.
 */
using System;
using CrossCuttingServicesLegacy;
using Newtonsoft.Json.Linq;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var parser = new JsonFileParser(new JsonConverter(), new FileSystemAccessor());
            try
            {
                var json = parser.ParseJsonFromFile<JObject>(args[0]);
                Console.WriteLine(json == null ? "Nothing to parse at " + args[0] : json.ToString());
                return 0;
            }
            catch (Exception ex) when (ex is JsonConvertException || ex is FileAccessException)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
