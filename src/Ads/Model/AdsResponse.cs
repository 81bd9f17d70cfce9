/*
 * Reply model of the ads updates call: a timestamp, a status code, settings, and updates grouped
 * by type that each hold annonces. Images flattens the annonces' images for the download step.
 */
using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel;
using Dymbrary.Database;

namespace Bellabex.Modules.Ads.Model
{
    public class AdsResponse : BaseResponse
    {
        public long Timestamp { get; set; }

        public List<UpdateResponse> Updates { get; set; }

        public SettingsResponse Settings { get; set; }

        public int Code { get; set; }

        public List<MediaObjectResponse> Images
        {
            get
            {
                // Null only when Updates is null. Otherwise each get builds a new list with one
                // entry per non-deleted annonce that has an image, in update order, so a shared
                // image appears more than once. Every UpdateResponse must carry a non-null
                // Annonces list.
                if (Updates == null) return null;
                var medias = new List<MediaObjectResponse>();
                foreach (UpdateResponse update in Updates)
                {
                    foreach (Annonce annonce in update.Annonces)
                    {
                        if (!annonce.Deleted)
                        {
                            if (annonce.Image != null)
                                medias.Add(annonce.Image);
                        }
                    }
                }
                return medias;
            }
        }
    }

    public class SettingsResponse
    {
        public int IdleTimer { get; set; }

        public int DisplayTimer { get; set; }

        public int IntervalTimer { get; set; }
    }

    public class UpdateResponse
    {
        public string Type { get; set; }
        
        public List<Annonce> Annonces { get; set; }
    }

    public class Annonce : DeletableResponse
    {
        public List<LocalizedTextResponse> Titles { get; set; }

        public MediaObjectResponse Image { get; set; }

        public string Url { get; set; }
    }
}
