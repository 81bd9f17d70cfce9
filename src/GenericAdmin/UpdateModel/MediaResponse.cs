/*
 * Typed link from an item or the dataset to a media's details.
 */
using System;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class MediaResponse
    {
        public string Type { get; set; }

        public MediaDetailsResponse Media { get; set; }

    }
}
