// Stand-in for HOTween (Holoville's tweening library, not shipped here): the scripts only import its namespaces and use none of its members.
namespace Holoville.HOTween
{
}

namespace Holoville.HOTween.Core
{
}
