/*
 * Holds one game context's type, its active flag and its transition callback.
 */
using UnityEngine;

namespace ZaltaRix
{
  public class GameContextInfo
  {
    public bool is_active
    {
      get;
      set;
    }

    public GameContextType context_type
    {
      get;
      set;
    }

    public ContextTransition callback
    {
      get;
      set;
    }
  }
}
