/*
 * Handler type for FadeEvent, which receives the fading screen and the state it has just reached.
 */
namespace EduUtils.Visual.FadeScreen
{
    public delegate void FadeScreenEvent(FadeScreen target, FadeState state);
}
