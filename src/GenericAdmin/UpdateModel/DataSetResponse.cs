/*
 * Dataset part of an update, with locales, default locale, attributes and medias;
 * UpdatesResponse.FileUpdates walks Medias whenever Dataset is set.
 */
using System.Collections.Generic;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;
using Newtonsoft.Json;

namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public class DataSetResponse : DeletableResponse
    {
        public List<LocaleResponse> Locales { get; set; }
        public string DefaultLocale { get; set; }
        public List<AttributeResponse> Attributes { get; set; }

        public List<MediaResponse> Medias {get;set;}

    }
}
