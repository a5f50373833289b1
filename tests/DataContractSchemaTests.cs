/*
 * Builds a DataField tree by hand and compares the schema that TemplateDataContract.ToJsonSchema
 * writes for it, as compact text, with an expected string. The tree covers objects, arrays with
 * and without Items, strings, integers, dates, date-times and an unknown kind, together with the
 * UsedAt, KindSource, Format and ExampleValues values that turn into descriptions.
 */
namespace NetReporter.Tests;

using NetReporter.Template.DataContract;

public class DataContractSchemaTests
{
    [Fact]
    public void ToJsonSchema_WritesEveryKindWithDescriptions()
    {
        var root = new DataField("", DataFieldKind.Object)
        {
            Properties =
            [
                new DataField("customer", DataFieldKind.Object)
                {
                    // With three UsedAt places the description names only the first and adds
                    // "(+2)" for the other two.
                    Properties = [new DataField("name", DataFieldKind.String) { UsedAt = ["header.title", "footer", "body.p1"] }],
                },
                new DataField("items", DataFieldKind.Array)
                {
                    Items = new DataField("item", DataFieldKind.Object)
                    {
                        Properties = [new DataField("quantity", DataFieldKind.Integer) { KindSource = DataFieldKindSource.Name }],
                    },
                },
                new DataField("tags", DataFieldKind.Array),
                new DataField("issued", DataFieldKind.Date) { Format = "dd.MM.yyyy" },
                new DataField("created", DataFieldKind.DateTime),
                new DataField("status", DataFieldKind.Unknown) { KindSource = DataFieldKindSource.Name, ExampleValues = ["paid", "open"] },
                new DataField("extras", DataFieldKind.Object),
            ],
        };

        var schema = new TemplateDataContract("Faktura", root).ToJsonSchema(indented: false);

        var expected = """
            {"$schema":"https://json-schema.org/draft/2020-12/schema","title":"Data šablony Faktura","type":"object","properties":{
            "customer":{"type":"object","properties":{"name":{"type":"string","description":"Použito: header.title (+2)."}}},
            "items":{"type":"array","items":{"type":"object","properties":{"quantity":{"type":"integer","description":"typ odhadnut podle názvu."}}}},
            "tags":{"type":"array","items":{}},
            "issued":{"type":"string","format":"date","description":"formát dd.MM.yyyy."},
            "created":{"type":"string","format":"date-time"},
            "status":{"type":"string","description":"šablona porovnává s: paid, open."},
            "extras":{"type":"object"}}}
            """;
        // The raw string is split over lines for reading; removing its line endings gives the
        // compact one-line output of indented: false.
        Assert.Equal(expected.ReplaceLineEndings(""), schema);
        // The default indented output starts with a newline and two spaces, and a name of only
        // whitespace leaves the title as plain "Data šablony".
        Assert.StartsWith("{\n  \"$schema\"", new TemplateDataContract(" ", root).ToJsonSchema());
        Assert.Contains("\"title\": \"Data šablony\",", new TemplateDataContract(" ", root).ToJsonSchema());
    }
}
