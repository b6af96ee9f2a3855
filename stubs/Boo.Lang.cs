// Stand-in for the Boo.Lang namespace, which is not served: the scripts import it and use nothing
// from it, so it stays empty. An assembly can't carry an empty namespace, so the game compiles this.
namespace Boo.Lang
{
}
