/*
 * Contact record for a map, with name, address, contact details and optional coordinates; Location
 * turns the coordinates into a MapControl Location.
 */
using MapControl;

namespace Bellabex.Modules.Dysplay
{
    public class MapContact
    {
        public int MapContactId { get; set; }
        public string Name { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Phone { get; set; }
        public string Website { get; set; }
        public string Email { get; set; }
        public bool IsPrimary { get; set; }
        public bool ShowOnMiniMap { get; set; }
        public Location Location
        {
            get
            {
                // A contact missing either coordinate has no Location: Latitude 48.8 with no
                // Longitude gives null. A new Location is built on each read.
                if (!Latitude.HasValue || !Longitude.HasValue)
                {
                    return null;
                }
                return new Location(Latitude.Value, Longitude.Value);
            }
        }
    }
}
