/* Not a stand-in: a lock for Mono's libgdiplus. libgdiplus lays text out through one pango font map
 * that all threads share, and pango is not thread-safe, so two WinForms threads drawing or
 * measuring text at once (007's splash and login-progress windows run their own message loops
 * beside the main one) crash the process. Loaded with LD_PRELOAD, this runs the pango and
 * fontconfig calls libgdiplus makes one at a time.
 *   gcc -shared -fPIC -O2 -o libtextlock.so textlock.c -ldl -lpthread
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <unistd.h>

typedef void *P;

static pthread_mutex_t m;
static pthread_once_t once = PTHREAD_ONCE_INIT;

static void init(void)
{
    pthread_mutexattr_t a;
    pthread_mutexattr_init(&a);
    pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&m, &a);
}

#define NEXT(name) static __typeof__(&name) f; if (!f) f = (__typeof__(&name))dlsym(RTLD_NEXT, #name); pthread_once(&once, init); pthread_mutex_lock(&m)
#define DONE pthread_mutex_unlock(&m)
#define R1(R, name, T1) R name(T1 a) { NEXT(name); R r = f(a); DONE; return r; }
#define R3(R, name, T1, T2, T3) R name(T1 a, T2 b, T3 c) { NEXT(name); R r = f(a, b, c); DONE; return r; }
#define V1(name, T1) void name(T1 a) { NEXT(name); f(a); DONE; }
#define V2(name, T1, T2) void name(T1 a, T2 b) { NEXT(name); f(a, b); DONE; }
#define V3(name, T1, T2, T3) void name(T1 a, T2 b, T3 c) { NEXT(name); f(a, b, c); DONE; }

R1(P, pango_layout_new, P)
R1(P, pango_layout_get_iter, P)
R1(P, pango_font_map_create_context, P)
R3(P, pango_font_map_load_font, P, P, P)
V1(pango_layout_context_changed, P)
V2(pango_cairo_update_context, P, P)
V2(pango_cairo_update_layout, P, P)
V2(pango_cairo_show_layout, P, P)
V2(pango_cairo_layout_path, P, P)
V3(pango_layout_get_pixel_extents, P, P, P)
V3(pango_layout_index_to_pos, P, int, P)
V1(g_object_unref, P)
R1(P, FcPatternDuplicate, P)
V1(FcPatternDestroy, P)
V1(FcDefaultSubstitute, P)
R3(int, FcConfigSubstitute, P, P, int)
R3(P, FcFontMatch, P, P, P)
R3(P, FcFontList, P, P, P)

/* Mono's XplatUIX11.ScrollWindow copies the window's pixels and then waits in XIfEvent for the
 * GraphicsExpose/NoExpose events of the copy. When another thread's message loop (the alert
 * windows' own loops) has already read those events from the display, XIfEvent waits forever and
 * the UI thread hangs. System.Windows.Forms.config here (put in MONO_CFG_DIR by start.sh and
 * tests/run.sh) maps Mono's XIfEvent to this one, which waits half a second for the event and then
 * answers NoExpose, ending Mono's wait. */
typedef int (*Predicate)(P, P, P);

void textlock_XIfEvent(P display, long *event, Predicate predicate, P arg)
{
    static int (*check)(P, P, Predicate, P);
    int i;
    if (!check)
        check = (int (*)(P, P, Predicate, P))dlsym(RTLD_DEFAULT, "XCheckIfEvent");
    for (i = 0; i < 500; i++)
    {
        if (check(display, event, predicate, arg))
            return;
        usleep(1000);
    }
    for (i = 0; i < 24; i++)
        event[i] = 0;
    event[0] = 14; /* NoExpose */
}
