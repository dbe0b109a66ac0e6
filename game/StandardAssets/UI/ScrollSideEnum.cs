/*
 * Lists two slide sides, left and right.
 */
namespace StandardAssets.UI
{
	enum ScrollSideEnum
	{
		LeftSlide, RightSlide
	}
}
