/* Stand-in for the fiscal printer's native module: IF_CLOSE only, counting each close. */
#include <stdio.h>

int closes = 0;

int IF_CLOSE(void)
{
    closes++;
    fprintf(stderr, "fiscal stand-in: port closed\n");
    return 0;
}
