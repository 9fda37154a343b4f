/* Stand-in for the graphics renderer's program (Lyric): a process named Lyric that does nothing but
   run until it is ended. The plugin's crash recovery and health checks look for a process of this
   name; the renderer's object model itself is the in-process stand-in in LyricServerClass.cs. */
#include <unistd.h>

int main(void)
{
	for (;;)
		pause();
	return 0;
}
