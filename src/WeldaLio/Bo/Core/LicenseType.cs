/*
 * Names a license type by a numeric id and a display name.
 */
namespace WeldaLio.Bo.Core
{
    public class LicenseType
    {
        public int TypeId { get; set; }

        public string Name { get; set; }
    }
}
