/*
 * Applies a batch of ad updates to a database set and keeps each ad's image file on disk under
 * dataFolder\Pubs. ManageAdsUpdates first downloads every referenced image into a hidden Pubs\Temp
 * folder, then walks each annonce. Deleted ones lose their file and their entity, new ones are
 * created through AddAd, and existing ones are rewritten by UpdateAd. UpdateAd moves an image from
 * Temp into Pubs, and both places name the file the same way. Entities are only added to or
 * removed from the set; saving the context is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net;
using Bellabex.Modules.Ads.Model;
using Bellabex.Modules.GenericAdmin;
using Bellabex.Modules.GenericAdmin.UpdateModel;
using Bellabex.Modules.GenericAdmin.Tools;

namespace Bellabex.Modules.Ads
{
    public class AdsManager : GenericUpdateManager
    {
        public void ManageAdsUpdates(AdsResponse updates, DbSet<Ad> ads, string dataFolder)
        {
            if (updates?.Updates == null || updates.Updates.Count == 0)
            {
                Console.WriteLine("return direct");
                return;
            }
            var pubFolder = Path.Combine(dataFolder, "Pubs");
            var tempDataFolder = Path.Combine(pubFolder, "Temp");

            var downloaded = DownloadMediasToTempFile(updates.Images, tempDataFolder);
            Console.WriteLine("y a des updates");
            foreach (UpdateResponse updateResponse in updates.Updates)
            {
                foreach (Annonce currentAnnonce in updateResponse.Annonces)
                {
                    // Matched by Id; a deleted annonce with no local ad is ignored.
                    Ad currentAd = ads.FirstOrDefault(a => a.Id == currentAnnonce.Id);
                    if (currentAnnonce.Deleted)
                    {
                        if (currentAd != null)
                        {
                            ClearAd(currentAd);
                            ads.Remove(currentAd);
                        }
                    }
                    else
                    {
                        if (currentAd == null)
                        {
                            Console.WriteLine("add update");
                            AddAd(updates, currentAnnonce, updateResponse.Type, ads, pubFolder, tempDataFolder);
                        }
                        else
                        {
                            Console.WriteLine("update update");
                            // The old file is deleted first, once the downloads succeeded. An
                            // unchanged image can therefore only come back from its temp copy. After
                            // a failed download the ad keeps its image.
                            if (downloaded)
                                ClearAd(currentAd);
                            UpdateAd(updates, currentAnnonce, updateResponse.Type, currentAd, pubFolder, tempDataFolder);
                        }
                    }
                }
            }
        }

        private void ClearAd(Ad ad)
        {
            if (File.Exists(ad.MediaPath))
                File.Delete(ad.MediaPath);
        }

        private void UpdateAd(AdsResponse adsResponse, Annonce annonce, string type, Ad currentAd, string pubFolder, string tempDataFolder)
        {
            currentAd.Id = annonce.Id;
            // Requires at least one title; only the first title's Value is kept as the name.
            currentAd.Name = annonce.Titles[0].Value;
            currentAd.Type = type;
            currentAd.Url = annonce.Url;

            //update ad media files
            //get media id
            if (annonce.Image != null)
            {
                MediaObjectResponse media = GenericUpdateUtils.FindImageDetailsById(adsResponse.Images, annonce.Image.Id);

                if (media != null)
                {
                    // The media Id goes between the name and the extension, so a Url ending in
                    // "banner.png" with Id 42 gives "banner42.png". DownloadMediasToTempFile
                    // builds the same name, which is how the two find the same file.
                    var fileName = Path.GetFileNameWithoutExtension(media.Url) + media.Id + Path.GetExtension(media.Url);
                    string pubImagesFolder = pubFolder  + "\\" +fileName;

                    var tempImageUrl = string.Format("{1}\\{0}", fileName, tempDataFolder);

                    // Moving takes the file out of Temp, so a later batch downloads it again. An
                    // image already in Pubs is reused as it is, and when neither file exists
                    // MediaPath keeps its previous value.
                    if (!File.Exists(pubImagesFolder) && File.Exists(tempImageUrl))
                    {
                        File.Move(tempImageUrl, pubImagesFolder);
                        currentAd.MediaPath = pubImagesFolder;
                    }
                    else if (File.Exists(pubImagesFolder))
                    {
                        currentAd.MediaPath = pubImagesFolder;
                    }
                }
            }
        }

        private void AddAd(AdsResponse adsResponse, Annonce annonce, string type, DbSet<Ad> ads, string pubFolder, string tempDataFolder)
        {
            var add = new Ad();
            // The new Ad gets its Id and other fields from UpdateAd before it joins the set.
            UpdateAd(adsResponse, annonce, type, add, pubFolder, tempDataFolder);
            ads.Add(add);
        }

        /// <summary>
        /// Returns true only when every listed image was either already in Temp with the expected
        /// Size or was downloaded. An empty list yields true and a null list yields false.
        /// </summary>
        private static bool DownloadMediasToTempFile(IEnumerable<MediaObjectResponse> fileUpdates, string tempDataFolder)
        {
            using (var client = new WebClient())
            {
                if (fileUpdates == null) return false;

                try
                {
                    if (!Directory.Exists(tempDataFolder))
                    {
                        Directory.CreateDirectory(tempDataFolder).Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                }
                catch (Exception s)
                {
                    var di = new DirectoryInfo(tempDataFolder);
                    di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    Console.WriteLine(s);
                }

                foreach (MediaObjectResponse fileResponse in fileUpdates)
                {
                    try
                    {
                        var fileName = Path.GetFileNameWithoutExtension(fileResponse.Url) + fileResponse.Id + Path.GetExtension(fileResponse.Url);
                        var fileUrl = string.Format("{0}\\{1}", tempDataFolder, fileName);

                        // A file whose length differs from the reported Size, such as a partial
                        // download, is fetched again.
                        if (!File.Exists(fileUrl) || new FileInfo(fileUrl).Length != fileResponse.Size)
                        {
                            client.DownloadFile(new Uri(string.Format(fileResponse.Url)), fileUrl);
                            var newFileUrl = Path.ChangeExtension(fileUrl, Path.GetExtension(fileResponse.Url));
                            File.Move(fileUrl, newFileUrl);
                        }
                    }
                    catch (Exception)
                    {
                        // The first failing image stops the loop, so later images are not fetched,
                        // and the caller then skips ClearAd for existing ads.
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
