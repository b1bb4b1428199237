// PipeGameMain imports EduUtils.General; the library has nothing in it yet.
namespace EduUtils.General
{
}
