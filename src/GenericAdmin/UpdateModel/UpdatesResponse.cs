/*
 * Holds one full update from the server and gathers the media files it refers to. FileUpdates
 * walks the dataset's medias and then every item's medias, and looks up each reference's Id in
 * Medias, so Medias must be filled before FileUpdates is read. References with no matching record
 * are dropped, and an Id referenced twice is added twice.
 */
using System.Collections.Generic;
using System.Linq;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;
using Newtonsoft.Json;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class UpdatesResponse
    {
        public DataSetResponse Dataset { get; set; }
        public List<ItemObjectResponse> Items { get; set; }
        public List<OptionResponse> Options { get; set; }
        public List<OptionValueResponse> OptionValues { get; set; }
        public List<MediaObjectResponse> Medias { get; set; }
        public List<TaxonomyResponse> Taxonomies { get; set; }
        /// <summary>
        /// Built anew on each read, dataset medias first, then items in list order. Example: the
        /// dataset refers to Id 5 and an item to Ids 5 and 9, with Medias holding only 5, giving
        /// [5, 5].
        /// </summary>
        public IEnumerable<MediaObjectResponse> FileUpdates
        {
            get
            {
                List<MediaObjectResponse> list = new List<MediaObjectResponse>();
                if (Dataset != null)
                {
                    foreach (MediaResponse media in Dataset.Medias)
                    {
                        AddAllMedia(list, media.Media);
                    }
                }

                // Items and each entry's Items list must be non-null here, unlike Dataset and an
                // item's Medias, which are checked.
                foreach (ItemObjectResponse itemObjectResponse in Items)
                {
                    foreach (ItemsResponse itemResponse in itemObjectResponse.Items)
                    {
                        if (itemResponse.Medias != null)
                        {
                            foreach (MediaResponse media in itemResponse.Medias)
                            {
                                if (media != null)
                                {
                                    AddAllMedia(list, media.Media);
                                }
                            }
                        }
                    }
                }

                return list;
            }
        }

        private void AddAllMedia(List<MediaObjectResponse> list,MediaDetailsResponse mediaResponse)
        {
            // A media entry without details is skipped.
            if (mediaResponse == null) return;
            var m = GetMediaById(mediaResponse.Id);
            if (m != null)
            {
                list.Add(m);
            }


        }


        /// <summary>
        /// First record with that Id, or null when none matches.
        /// </summary>
        private MediaObjectResponse GetMediaById(int id)
        {
            return Medias.FirstOrDefault(m => m.Id == id);
        }
    }
}
