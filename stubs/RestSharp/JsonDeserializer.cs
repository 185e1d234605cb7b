// Stand-in for RestSharp's pre-106 RestSharp.Deserializers.JsonDeserializer, which 106 moved to
// RestSharp.Serialization.Json: the old name hands on to the served one.
namespace RestSharp.Deserializers
{
    public class JsonDeserializer : RestSharp.Serialization.Json.JsonDeserializer
    {
    }
}
