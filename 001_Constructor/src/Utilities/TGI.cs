/*
 * Builds and splits file names of the form type!group!instance.
 */
namespace Constructor.Utilities
{
    public class TGI
    {
        public static string CreateFileName(uint typeKey, ulong instanceKey, uint groupKey = 0)
        {
            // Keys become uppercase hex padded to 8, 8 and 16 digits: type 0x1A, instance 5 and
            // group 0 give "0000001A!00000000!0000000000000005".
            return $"{typeKey.ToString("X").PadLeft(8, '0')}!{groupKey.ToString("X").PadLeft(8, '0')}!{instanceKey.ToString("X").PadLeft(16, '0')}";
        }

        public static string CreateFileName(string typeKey, string instanceKey, string groupKey = "00000000")
        {
            return $"{typeKey}!{groupKey}!{instanceKey}";
        }

        public static string[] GetKey(string fileName)
        {
            // Returns the parts in type, group, instance order.
            return fileName.Split('!');
        }
    }
}
