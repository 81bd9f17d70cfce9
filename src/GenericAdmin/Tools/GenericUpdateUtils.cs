/*
 * Lookup helpers over lists of update-response objects. Each lookup returns the first element
 * whose Id, Name or Type matches, or null when none does, and throws if the list itself is null.
 * GetStringArrayValue parses a JSON array of strings.
 */
using Bellabex.Modules.GenericAdmin.UpdateModel;
using Bellabex.Modules.GenericAdmin.UpdateModel.Dataset;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bellabex.Modules.GenericAdmin.Tools
{
    public static class GenericUpdateUtils
    {
        public static bool IsSameAttributeField(AttributeResponse attribute, string name)
        {
            // Exact, case-sensitive comparison; a null name matches only an attribute whose Name
            // is null.
            return attribute.Name == name; 
        }

        public static List<string> GetStringArrayValue(dynamic valueToParse)
        {
            // The argument is dynamic, so the overload is chosen at run time. A JSON string
            // holding a two-string array gives a two-item list, and the JSON text null gives null.
            return JsonConvert.DeserializeObject<List<string>>(valueToParse);
        }

        public static OptionResponse FindOptionById(List<OptionResponse> options, int id)
        {
            return options.FirstOrDefault(o => o.Id == id);
        }

        public static TaxonomyResponse FindTaxonomieById(List<TaxonomyResponse> taxonomies, int id)
        {
            return taxonomies.FirstOrDefault(t => t.Id == id);
        }

        public static TaxonomyResponse FindTaxonomieByName(List<TaxonomyResponse> taxonomies, string name)
        {
            return taxonomies.FirstOrDefault(t => t.Name == name);
        }

        public static MediaObjectResponse FindImageDetailsById(List<MediaObjectResponse> medias, int id)
        {
            return medias.FirstOrDefault(m => m.Id == id);
        }

        public static bool IsMediaUpdated(List<MediaObjectResponse> medias, int id)
        {
            // Same search as FindImageDetailsById, reduced to whether any match exists.
            return medias.FirstOrDefault(m => m.Id == id) != null;
        }

        public static List<ItemsResponse> GetItemsResponse(List<ItemObjectResponse> items, string type)
        {
            // Null both when no entry has this type and when the matching entry's Items is null;
            // with duplicate types, the first entry wins.
            return items.FirstOrDefault(i => i.Type == type)?.Items;
        }
    }
}
