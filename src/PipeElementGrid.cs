/*
 * Grid of PipeElement cells stored in a PipeElementArray, also active in edit mode.
 */
using EduUtils.GameUtil;
using UnityEngine;

[ExecuteInEditMode]
public class PipeElementGrid : GridRepGenereic<PipeElement, PipeElementArray>
{

}
