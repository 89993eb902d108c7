/*
 * Category node of the library pane; after JSON deserialization it runs the shared BaseDO step and
 * adds nothing more.
 */
using Newtonsoft.Json;

using Suitcase.UICoreInterface;
using System.Runtime.Serialization;

namespace Suitcase.DataObjects
{
  public class CategoryDO : BaseDO
  {
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      base.OnDeserialized();
    }
  }
}
