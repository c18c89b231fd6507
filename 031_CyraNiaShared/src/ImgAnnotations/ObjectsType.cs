/*
 * Names which object sets to act on: All at 0, annotations, or annotation zones.
 */
namespace CyraNia.Shared.ImgAnnotations
{
  public enum ObjectsType
  {
    All,
    Annotation,
    AnnotationZones,
  }
}
