/*
 * Describes a field definition and reads it from JSON with a custom converter that picks the
 * settings subtype from the field's type string. Text fields get named options with colors and a
 * multiline flag; every other type gets integer-keyed options with an optional minimum, maximum
 * and step.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    [JsonConverter(typeof(FieldConverter))]
    public class Field
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("isMultiChoice")]
        public bool IsMultichoice { get; set; }

        [JsonProperty("settings")]
        public FieldSettings Settings { get; set; }
    }

    public class FieldSettings
    {
    }

    public class TextFieldSettings : FieldSettings
    {
        public List<TextFieldOption> Options { get; set; }
        public bool IsMultiline { get; set; }
    }

    public class TextFieldOption
    {
        public string Name { get; set; }
        public string Color { get; set; }
    }

    public class IntegerFieldSettings : FieldSettings
    {
        /// <summary>
        /// Dictionary keys come from JSON property names, so they must parse as integers when read.
        /// </summary>
        public Dictionary<int, string> Options { get; set; }
        public int? MinValue { get; set; }
        public int? MaxValue { get; set; }
        public int? Step { get; set; }
    }

    public class FieldConverter : JsonConverter<Field>
    {
        public override Field ReadJson(JsonReader reader, Type objectType, Field existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            // Loads the whole object first so the type string can be inspected before the settings
            // are bound.
            var jsonObject = JObject.Load(reader);
            // An absent "isMultiChoice" yields false rather than an error.
            var field = new Field
            {
                Key = jsonObject["key"].Value<string>(),
                Label = jsonObject["label"].Value<string>(),
                Type = jsonObject["type"].Value<string>(),
                IsMultichoice = jsonObject["isMultiChoice"] != null && jsonObject["isMultiChoice"].Value<bool>()
            };

            // A missing "settings" member leaves Settings null.
            if (jsonObject["settings"] != null)
            {
                // The comparison is exact and case-sensitive: "Text" yields TextFieldSettings,
                // while "text" or "Number" both fall through to IntegerFieldSettings.
                if (field.Type == "Text")
                {
                    // These settings properties carry no JsonProperty names, so binding relies on
                    // the serializer's default name matching.
                    field.Settings = jsonObject["settings"].ToObject<TextFieldSettings>();
                }
                else
                {
                    field.Settings = jsonObject["settings"].ToObject<IntegerFieldSettings>();
                }
            }

            return field;
        }

        public override void WriteJson(JsonWriter writer, Field value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
