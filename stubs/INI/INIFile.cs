// Stand-in for the INI config reader (INI.INIFile): reads a file with the ini-parser-netstandard package.
using IniParser;
using IniParser.Model;

namespace INI
{
    public class INIFile
    {
        private readonly IniData data;

        private INIFile(IniData data)
        {
            this.data = data;
        }

        public static INIFile Read(string path)
        {
            return new INIFile(new FileIniDataParser().ReadFile(path));
        }

        public INIUnity ToINIUnity()
        {
            return new INIUnity(data);
        }
    }
}
