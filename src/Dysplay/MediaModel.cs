/*
 * Describes one media item: its path, thumbnail path, MIME content type, a single subtitle and a
 * map of subtitles per language. A new item counts as a JPEG image until ContentType is set.
 */
using Dymbrary.Models;
using System.Collections.Generic;

namespace Bellabex.Modules.Dysplay
{
    public class MediaModel
    {
        private string _mediaPath;
        private string _thumbnailMediaPath;
        private string _subtitle;
        /// <summary>
        /// Null until assigned. The getter hands out the dictionary itself, so callers can add or
        /// remove entries in place.
        /// </summary>
        private Dictionary<ELanguage, string> _subtitles;
        /// <summary>
        /// Default used when no content type is ever set: JPEG image.
        /// </summary>
        private MimeType m_contentType = EMimeType.Image_jpeg;

        public Dictionary<ELanguage, string> Subtitles
        {
            get { return _subtitles; }
            set { _subtitles = value; }
        }

        public MimeType ContentType
        {
            get { return m_contentType; }
            set { m_contentType = value; }
        }

        public string ThumbnailMediaPath
        {
            get { return _thumbnailMediaPath; }
            set { _thumbnailMediaPath = value; }
        }

        public string MediaPath
        {
            get { return _mediaPath; }
            set { _mediaPath = value; }
        }

        public string Subtitle
        {
            get { return _subtitle; }
            set { _subtitle = value; }
        }
    }
}
