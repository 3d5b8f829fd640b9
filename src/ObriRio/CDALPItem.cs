/*
 * Binds a car ID to the name of an LED profile; both start as empty strings.
 */
namespace ObriRio
{
    class CDALPItem
    {
        public string ProfileName { get; set; } = string.Empty;
        public string CarID { get; set; } = "";

        public CDALPItem(string CarID, string ProfileName)
        {
            this.CarID = CarID;
            this.ProfileName = ProfileName;
        }
    }
}
