/*
 * Stands in for CoRegisterMessageFilter of Windows' ole32 under Mono. The Visual Studio shell
 * framework calls it on an STA thread to find the global service provider in the thread's COM
 * message filter; there is no COM message filter here, so no previous filter is reported.
 * Built on the machine by MonoShims.targets; mapped by the dllmap config that target writes.
 */
#include <stddef.h>

int CoRegisterMessageFilter(void *newFilter, void **previousFilter)
{
    (void)newFilter;
    if (previousFilter != NULL)
    {
        *previousFilter = NULL;
    }
    return 0; /* S_OK */
}
