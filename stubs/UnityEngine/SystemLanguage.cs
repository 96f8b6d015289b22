// Stand-in for the UnityEngine engine API (SystemLanguage): the languages the game tells apart.
namespace UnityEngine
{
    public enum SystemLanguage { Czech = 6, Dutch = 9, English = 10, French = 14, German = 15, Hungarian = 18, Italian = 21, Polish = 30, Russian = 32, Spanish = 34, Turkish = 37 }
}
