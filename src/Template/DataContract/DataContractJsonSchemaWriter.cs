/*
 * Turns a template data contract into a JSON Schema document, either as a JsonNode tree from Build
 * or as text from Write. Build converts the root field with the recursive Field and places the
 * result after the $schema and title keys. Field maps each field kind to a JSON type and adds a
 * description that Describe assembles from usage, inferred type, format and compared values. The
 * two shared serializer options differ in indentation and line endings, and both leave non-ASCII
 * characters unescaped.
 */
namespace NetReporter.Template.DataContract;

using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Zapisuje <see cref="TemplateDataContract"/> jako JSON Schema (draft 2020-12).
/// </summary>
/// <remarks>
/// Data typu datum se zapisují jako řetězec s <c>format: "date"/"date-time"</c>.
/// </remarks>
internal static class DataContractJsonSchemaWriter
{
    private const string SchemaUri = "https://json-schema.org/draft/2020-12/schema";

    private static readonly JsonSerializerOptions Indented = new()
    {
        WriteIndented = true,
        NewLine = "\n",
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    private static readonly JsonSerializerOptions Compact = new()
    {
        WriteIndented = false,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    /// <summary>Zapíše kontrakt jako JSON Schema.</summary>
    /// <param name="contract">Kontrakt dat šablony.</param>
    /// <param name="indented">Formátovat výstup s odsazením.</param>
    /// <returns>JSON Schema.</returns>
    public static string Write(TemplateDataContract contract, bool indented) =>
        Build(contract).ToJsonString(indented ? Indented : Compact);

    /// <summary>Sestavení JSON Schema jako JsonNode.</summary>
    /// <param name="contract">Kontrakt dat šablony.</param>
    /// <returns>Kořenový uzel JSON Schema.</returns>
    public static JsonNode Build(TemplateDataContract contract)
    {
        var root = Field(contract.Root);
        var schema = new JsonObject
        {
            ["$schema"] = SchemaUri,
            ["title"] = string.IsNullOrWhiteSpace(contract.TemplateName) ? "Data šablony" : "Data šablony " + contract.TemplateName,
        };

        // The root's keys are appended after $schema and title, which Field never emits, so
        // nothing is overwritten. Each value is deep-cloned because a JsonNode already owned by
        // root cannot be given a second parent.
        foreach (var (key, value) in root)
        {
            schema[key] = value?.DeepClone();
        }

        return schema;
    }

    private static JsonObject Field(DataField field)
    {
        var node = new JsonObject();
        switch (field.Kind)
        {
            case DataFieldKind.Object:
                node["type"] = "object";
                // An object with no known properties gets no properties key, so any members
                // validate.
                if (field.Properties.Count > 0)
                {
                    var properties = new JsonObject();
                    foreach (var child in field.Properties)
                    {
                        // A repeated child name replaces the earlier child's schema.
                        properties[child.Name] = Field(child);
                    }

                    node["properties"] = properties;
                }

                break;
            case DataFieldKind.Array:
                node["type"] = "array";
                // Without a known item field, items is an empty schema that accepts any value.
                node["items"] = field.Items is null ? new JsonObject() : Field(field.Items);
                break;
            case DataFieldKind.Number:
                node["type"] = "number";
                break;
            case DataFieldKind.Integer:
                node["type"] = "integer";
                break;
            case DataFieldKind.Boolean:
                node["type"] = "boolean";
                break;
            case DataFieldKind.Date:
                node["type"] = "string";
                node["format"] = "date";
                break;
            case DataFieldKind.DateTime:
                node["type"] = "string";
                node["format"] = "date-time";
                break;
            default:
                node["type"] = "string";
                break;
        }

        var description = Describe(field);
        if (description.Length > 0)
        {
            node["description"] = description;
        }

        return node;
    }

    /// <summary>
    /// Lidské anotace: kde je pole použito, typ odhadnutý podle názvu, formát a hodnoty, se kterými šablona porovnává.
    /// </summary>
    private static string Describe(DataField field)
    {
        List<string> parts = new();
        if (field.UsedAt.Count > 0)
        {
            // Only the first usage is named and the rest are counted; for example, three locations
            // a, b, c give 'Použito: a (+2)'.
            parts.Add("Použito: " + field.UsedAt[0] + (field.UsedAt.Count > 1 ? $" (+{field.UsedAt.Count - 1})" : string.Empty));
        }

        // The name-based guess is noted only when it yielded a type other than string, unknown or
        // object, such as a number.
        if (field.KindSource == DataFieldKindSource.Name && field.Kind is not (DataFieldKind.String or DataFieldKind.Unknown or DataFieldKind.Object))
        {
            parts.Add("typ odhadnut podle názvu");
        }

        if (field.Format is { Length: > 0 })
        {
            parts.Add("formát " + field.Format);
        }

        if (field.ExampleValues.Count > 0)
        {
            parts.Add("šablona porovnává s: " + string.Join(", ", field.ExampleValues));
        }

        // Parts are joined with '; ' and end with a full stop, e.g. 'Použito: a (+2); formát N2.'.
        // With no parts the result is empty, and Field then omits description.
        return parts.Count == 0 ? string.Empty : string.Join("; ", parts) + ".";
    }
}
