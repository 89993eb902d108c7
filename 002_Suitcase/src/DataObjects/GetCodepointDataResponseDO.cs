/*
 * Response listing codepoint blocks, codepoints and a path.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  /// <summary>
  /// Public fields with no JsonProperty, so the JSON names bind to the field names; a field that is
  /// absent keeps its zero, false or empty start value.
  /// </summary>
  public class CodepointBlock
  {
    public int ID = 0;
    public string Name = string.Empty;
    public bool Selected = false;
    public int numGlyphs = 0;
    public bool localize = false;
  }

  public class GetCodepointDataResponseDO
  {
    [JsonProperty("codepointBlocks")] public IList<CodepointBlock> Blocks { get; set; }
    [JsonProperty("codepoints")] public IList<Codepoint> Codepoints { get; set; }
    [JsonProperty("path")] public string Path { get; set; }
  }
}
