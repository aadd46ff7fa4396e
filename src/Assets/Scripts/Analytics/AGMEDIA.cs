// The app's media namespace, which AGAndroidMediaPlayer and AGMacMediaPlayer import; nothing is declared in it.
namespace AGMEDIA
{
}
