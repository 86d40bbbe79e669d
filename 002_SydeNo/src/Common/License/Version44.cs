/*
 * The licence format the program loads (see Base for the format).
 */
namespace Common.License
{
    public class Version44 : Base
    {
    }
}
