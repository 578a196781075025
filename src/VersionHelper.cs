/*
 * Turns a "major.minor.build" string into one integer, giving minor and build three decimal digits
 * each.
 */
namespace Briletec
{
    public class VersionHelper
    {
        public static int GetVersionCode(string version)
        {
            var split = version.Split('.');
            var major = int.Parse(split[0]);
            var minor = int.Parse(split[1]);
            var build = int.Parse(split[2]);

            // For example, "2.5.13" gives 2*1000000 + 5*1000 + 13 = 2005013. A minor or build of
            // 1000 or more spills into the field above, and fewer than three parts throws.
            var versionCode = major * 1000 * 1000;
            versionCode += minor * 1000;
            versionCode += build;

            return versionCode;
        }
    }
}
