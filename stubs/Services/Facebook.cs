// Stand-in for the Facebook SDK: an empty namespace the loading screen imports.
namespace Facebook
{
}
