/* Stand-in for user32.dll (Windows), which can't be had under Mono on Linux: SendMessage as
   UUDMInterop's progress bar calls it. There is no window to send to, so it does nothing and
   returns 0, what SendMessage returns for the progress-bar messages PBM_SETRANGE and PBM_STEPIT
   when nothing handles them. Built by build.sh into lib/libuser32.so. */
#include <stdint.h>

intptr_t SendMessage(intptr_t hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)Msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
