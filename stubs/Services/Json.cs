// Stand-in for Boomlagoon.JSON's JSONObject: not its code; a small wrapper over System.Text.Json.Nodes.
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JsonObject node = new JsonObject();

		public void Add(string key, bool value) => node.Add(key, value);

		public override string ToString() => node.ToJsonString();
	}
}
