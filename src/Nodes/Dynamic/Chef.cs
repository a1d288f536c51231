using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Lanrono.Nodes.Dynamic
{
    /// <summary>
    /// Reads recipes from the Recipes folder beside the program.
    /// </summary>
    public class Chef
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

        /// <summary>Reads Recipes/&lt;id&gt;.json into a new recipe.</summary>
        public static Recipe Load(string id)
        {
            return JsonSerializer.Deserialize<Recipe>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Recipes", id + ".json")), options);
        }
    }
}
