/*
 * Exercises the ads module against the StandInServer collection. AdsWrapper's check and update
 * calls are compared by timestamp, and AdsManager.ManageAdsUpdates applies the fetched update to
 * ads and to a Pubs media folder under a temporary directory. FakeDbSet holds the ads in a list,
 * so ManageAdsUpdates can add, remove and query them without a database. Afterwards the tests read
 * the list and the files on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Bellabex.Modules.Ads;
using Bellabex.Modules.Ads.Model;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class AdsTests
    {
        [Fact]
        public void AdsWrapper_ChecksAndFetchesTheAnnouncementsNewerThanTheTimestamp()
        {
            // An older timestamp reports updates, while 1700100000 reports none. 1700100000 is the
            // Timestamp the update response itself returns, so the second call stands for a client
            // that is already current.
            Assert.True(AdsWrapper.CheckUpdateAds(1700000000, "licence").HasUpdates);
            Assert.False(AdsWrapper.CheckUpdateAds(1700100000, "licence").HasUpdates);

            var response = AdsWrapper.UpdateAds(1700000000, "licence");

            Assert.True(response.Success);
            Assert.Equal(1700100000, response.Timestamp);
            Assert.Equal(15, response.Settings.DisplayTimer);
            // There is exactly one update batch, and its announcements are compared in order as
            // ids 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, response.Updates.Single().Annonces.Select(a => a.Id));
        }

        [Fact]
        public void ManageAdsUpdates_AddsUpdatesAndRemovesAds()
        {
            using (var folder = new TempFolder())
            {
                var pubs = Path.Combine(folder.Path, "Pubs");
                Directory.CreateDirectory(pubs);
                var oldImage = Path.Combine(pubs, "soldes502.png");
                File.WriteAllText(oldImage, "old");
                // Ad 1 has no media file. Ad 2 owns the image that its removal must delete.
                var ads = new FakeDbSet<Ad>
                {
                    new Ad { Id = 1, Name = "Promo de la semaine", Type = "plein_ecran" },
                    new Ad { Id = 2, Name = "Soldes", MediaPath = oldImage }
                };

                // The same update as the first test drives three changes: ad 1 is renamed, ad 2 is
                // removed, and ad 3 is added with its downloaded image.
                new AdsManager().ManageAdsUpdates(AdsWrapper.UpdateAds(1700000000, "licence"), ads, folder.Path);

                // The ids are sorted before comparing, so the order left by Remove and Add does
                // not matter.
                Assert.Equal(new[] { 1, 3 }, ads.Select(a => a.Id).OrderBy(i => i));
                Assert.False(File.Exists(oldImage));
                var known = ads.Single(a => a.Id == 1);
                Assert.Equal("Promo du mois", known.Name);
                Assert.Equal("http://annonces.example/promo-mois", known.Url);
                var added = ads.Single(a => a.Id == 3);
                Assert.Equal("Nouvelle piste", added.Name);
                Assert.Equal("plein_ecran", added.Type);
                // MediaPath may use backslashes. Normalising the separator lets the comparison
                // hold on any platform.
                Assert.Equal(Path.Combine(pubs, "piste503.png"), added.MediaPath.Replace('\\', Path.DirectorySeparatorChar));
                // A length of 73 bytes shows that the image's content was written, not just an
                // empty file created.
                Assert.Equal(73, new FileInfo(Path.Combine(pubs, "piste503.png")).Length);
            }
        }

        [Fact]
        public void ManageAdsUpdates_AFailedDownloadKeepsTheAdsImage()
        {
            using (var folder = new TempFolder())
            {
                var pubs = Path.Combine(folder.Path, "Pubs");
                Directory.CreateDirectory(pubs);
                var image = Path.Combine(pubs, "promo501.png");
                File.WriteAllText(image, "old");
                var ads = new FakeDbSet<Ad> { new Ad { Id = 1, Name = "Promo de la semaine", MediaPath = image } };
                // Only the image URLs are redirected. The ad fields in the response stay as they
                // are, so the rename still applies while the download fails.
                var updates = AdsWrapper.UpdateAds(1700000000, "licence");
                foreach (var media in updates.Images)
                    // Nothing listens on that port: the download fails.
                    media.Url = media.Url.Replace(StandInServerFixture.BaseUrl, "http://127.0.0.1:18459");

                new AdsManager().ManageAdsUpdates(updates, ads, folder.Path);

                Assert.Equal("Promo du mois", ads.Single(a => a.Id == 1).Name);
                // The file keeps its old path and its "old" content, so a failed download neither
                // deletes nor overwrites the existing image.
                Assert.Equal("old", File.ReadAllText(ads.Single(a => a.Id == 1).MediaPath));
            }
        }

        /// <summary>
        /// An in-memory DbSet, as a caller's DbContext would hand in.
        /// </summary>
        private class FakeDbSet<T> : DbSet<T>, IQueryable<T>, IEnumerable<T> where T : class
        {
            /// <summary>
            /// Every override and every interface member reads this list, so LINQ queries see each
            /// Add and Remove at once.
            /// </summary>
            private readonly List<T> _items = new List<T>();

            /// <summary>
            /// Add and Remove change only the list. Nothing is tracked or saved.
            /// </summary>
            public override T Add(T entity)
            {
                _items.Add(entity);
                return entity;
            }

            public override T Remove(T entity)
            {
                // Removing an entity that is not in the list leaves the list unchanged.
                _items.Remove(entity);
                return entity;
            }

            /// <summary>
            /// The explicit interface members route Select, Single and OrderBy to LINQ over the
            /// list. Each access builds a fresh AsQueryable over the list's current contents.
            /// </summary>
            Type IQueryable.ElementType => typeof(T);
            Expression IQueryable.Expression => _items.AsQueryable().Expression;
            IQueryProvider IQueryable.Provider => _items.AsQueryable().Provider;
            IEnumerator<T> IEnumerable<T>.GetEnumerator() => _items.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
        }
    }
}
