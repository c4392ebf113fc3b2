/*
 * bacstack.c - STAND-IN for the native BACnet stack CpoBacStackForAndroid.so and for the
 * controllers on the network. It is not the real stack and sends nothing on the wire: it exports
 * the functions 002's BacnetStackWin32Wrapper imports and answers from an in-process simulation
 * of the controllers described in a plain text data file.
 * Build: gcc -shared -fPIC -O2 -pthread -o CpoBacStackForAndroid.so bacstack.c -ldl
 *
 * Callback cb(int msg, uint32_t a2, int a3) runs on a worker thread, response-delay-ms after the
 * request (the managed side stores the request id only after the send call returns). Request ids
 * are 1, 2, 3, ...; a send before BacstackInitialize returns -1. ReadDataRaw(id, buf) copies the
 * stored answer once, exactly the announced length a2.
 *   0x8001 I-Am        a2 = 0, a3 = device instance, one per device within the Who-Is range
 *   0x8002 RP ack      30 id 0C | 0C oid(4) | 19 pp (1A pppp) | [29 ii] | 3E value(s) 3F
 *          RP error    50 id 0C 91 class 91 code
 *   0x8003 RPM ack     30 id 0E, per object 0C oid(4) 1E, per property 29 pp [39 ii] then
 *                      4E value(s) 4F or 5E 91 class 91 code 5F, 1F after each object
 *   0x8004 simple ack  20 id 0F (WriteProperty), 20 id 14 (ReinitializeDevice);
 *          error       50 id svc 91 class 91 code
 *   0x8005 file ack    the single byte 30; error 50 id 07 91 class 91 code
 *   0x8009 create ack  30 id 0A C4 oid(4); error 50 id 0A 0E 91 class 91 code 0F
 *   0x8008 timeout     a2 = 0, a3 = id, timeout-ms after a request to a device not in the file
 * Values are application-tagged; Integer always takes 4 octets (34 xx xx xx xx). Errors
 * (class/code): unknown object 1/31, unknown property 2/32, not an array 2/50, bad array index
 * 2/42, read-only 2/40, wrong datatype 2/9, object exists 1/24, password 4/26, file start
 * position 5/11, file access denied 1/5.
 *
 * Request payloads (no length is passed; integers little-endian). WriteProperty by datatype id:
 * 0 Null (1 byte), 1 Boolean (1), 2 Unsigned (4), 3 Integer (4), 4 Real (4, float),
 * 9 Enumerated (1), 12 ObjectId (4), 7 CharString as StringData (bytes taken as Latin-1),
 * 29 DevObjPropRef (objid, propid, arrayindex, deviceid; 4 each), 15 AnyPrimitive (type 2, 4 or
 * 9 (4) | value (4)); other datatypes get error 2/9. StringData: TotalBytes(4) = n + 8 |
 * Length(4) = n | n bytes; Length | TotalBytes | bytes and Length | bytes | TotalBytes are also
 * accepted. CreateObject: n times PropertyId(4) | datatype(1) | data, data as for WriteProperty
 * except that Enumerated takes 4 bytes and a string may be UTF-16LE (description).
 * WriteProperty passes no priority: present-value of an object with a priority-array goes to
 * slot 16, and present-value follows the array, else relinquish-default. Writing a smaller
 * file-size (0 before a download) cuts a file object's data; AtomicWriteFile (start -1 appends)
 * updates file-size. A device with a password takes AtomicWriteFile only during a restore (from
 * an accepted ReinitializeDevice start-restore 4 to end-restore 5 or abort-restore 6) or a
 * firmware download (from an accepted 132 to 133). A created file object is added to the
 * device's configuration-files.
 *
 * Data file: $BACSTACK_DEVICES, else bacstack-devices.txt beside this .so, else in the current
 * directory; read at BacstackInitialize (again after BacstackDeInitialize). '#' starts a comment
 * and ';' separates statements on a line:
 *   set response-delay-ms <ms> | set timeout-ms <ms>      (defaults 20 and 300)
 *   device <instance> [password "pw"]   starts a controller and its device object
 *   object <type> <instance>            type: name (analog-input), short name (ai) or number
 *   <property> = <value>                property: name (present-value) or number
 *   <property> = [ <value> ... ]        a BACnet array; "16*null" repeats a value
 *   values: "text" null true false real 1.5 uint 7 int -3 enum 2 bits 0110 oid <type> <inst>
 *           raw <hex> (already encoded bytes, e.g. raw A47C051F05 for 2024-05-31)
 * Every object gets object-identifier, object-type and a default object-name; the device's
 * object-list is generated. Use the value types 002's ApplicationDataTypeFetcher expects for
 * the object type and property. BACSTACK_TRACE=1 logs requests and answers to stderr.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <limits.h>
#include <locale.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))
#define ERR(cls, code) (0x10000 | (cls) << 8 | (code))
#define COUNT(a) (sizeof(a) / sizeof *(a))
#define trace(...) (g_trace ? fprintf(stderr, "bacstack: " __VA_ARGS__) : 0)

enum { MSG_IAM = 0x8001, MSG_RP, MSG_RPM, MSG_ACK, MSG_FILE, MSG_TIMEOUT = 0x8008, MSG_CREATE };
enum { SVC_FILE = 7, SVC_CREATE = 10, SVC_RP = 12, SVC_RPM = 14, SVC_WP = 15, SVC_REINIT = 20 };
enum { T_DEVICE = 8, T_FILE = 10, ANY_INSTANCE = 0x3FFFFF };
enum { P_ALL = 8, P_FILE_SIZE = 42, P_OID = 75, P_OBJECT_LIST = 76, P_NAME = 77, P_TYPE = 79,
       P_PV = 85, P_PRIORITY = 87, P_RELINQUISH = 104, P_CONFIG_FILES = 154 };

typedef void (*callback_t)(int msg, uint32_t a2, int a3);
typedef struct { uint8_t *p; size_t n, cap; } buf_t;
typedef struct { uint32_t id; int is_array, count; buf_t *el; } prop_t; /* el: encoded values */
typedef struct { uint32_t oid; int nprops; prop_t *props; buf_t file; } obj_t;
typedef struct { uint32_t inst; char *password; int restoring, nobjs; obj_t **objs; } device_t;
typedef struct ev { struct ev *next; long long due; int msg; uint32_t a2; int a3; } ev_t;
typedef struct resp { struct resp *next; int id; buf_t data; } resp_t;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t g_wake;
static pthread_t g_worker;
static int g_running, g_trace, g_next_id, g_ndevs;
static long g_delay_ms, g_timeout_ms;
static callback_t g_cb;
static device_t **g_devs;
static ev_t *g_events;
static resp_t *g_resps;

/* ---- helpers and BACnet tag encoding ---- */

static void *xrealloc(void *p, size_t n)
{
    if (!(p = realloc(p, n ? n : 1))) abort();
    return p;
}

static void put(buf_t *b, const void *d, size_t n)
{
    if (b->n + n > b->cap) b->p = xrealloc(b->p, b->cap = (b->n + n) * 2 + 32);
    if (n) memcpy(b->p + b->n, d, n);
    b->n += n;
}

static void put1(buf_t *b, unsigned v) { put(b, &(uint8_t){(uint8_t)v}, 1); }

static void put_be(buf_t *b, uint32_t v, int n)
{
    while (n--) put1(b, v >> (8 * n));
}

static uint32_t rd32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

static void enc_tag(buf_t *b, int tag, int ctx, uint32_t len)
{
    put1(b, tag << 4 | (ctx ? 8 : 0) | (len <= 4 ? len : 5));
    if (len > 253)
        put1(b, 254), put_be(b, len, 2);
    else if (len > 4)
        put1(b, len);
}

static void enc_uint(buf_t *b, int tag, int ctx, uint32_t v)
{
    int n = v < 0x100 ? 1 : v < 0x10000 ? 2 : v < 0x1000000 ? 3 : 4;
    enc_tag(b, tag, ctx, n);
    put_be(b, v, n);
}

static void enc_fixed(buf_t *b, int tag, int ctx, uint32_t v) { enc_tag(b, tag, ctx, 4), put_be(b, v, 4); }

static void enc_real(buf_t *b, float f)
{
    uint32_t u;
    memcpy(&u, &f, 4);
    enc_fixed(b, 4, 0, u);
}

static void enc_string(buf_t *b, const void *s, size_t n)
{
    enc_tag(b, 7, 0, n + 1);
    put1(b, 0); /* character set 0: ANSI X3.4 / UTF-8 */
    put(b, s, n);
}

static void enc_bits(buf_t *b, const char *bits, size_t nbits)
{
    size_t nbytes = (nbits + 7) / 8;
    enc_tag(b, 8, 0, 1 + nbytes);
    put1(b, nbytes * 8 - nbits);
    for (size_t i = 0; i < nbytes; i++) {
        unsigned v = 0;
        for (size_t j = 0; j < 8 && i * 8 + j < nbits; j++)
            v |= bits[i * 8 + j] == '1' ? 0x80 >> j : 0;
        put1(b, v);
    }
}

static void enc_error(buf_t *b, int err)
{
    enc_uint(b, 9, 0, err >> 8 & 0xFF);
    enc_uint(b, 9, 0, err & 0xFF);
}

static void enc_header(buf_t *b, int pdu, int id, int svc) { put1(b, pdu), put1(b, id), put1(b, svc); }

/* The device id is always encoded: 002 would read a closing tag 3F after the property id as
 * context tag 3. */
static void enc_dev_obj_prop_ref(buf_t *b, uint32_t oid, uint32_t pid, int32_t idx, uint32_t dev)
{
    enc_fixed(b, 0, 1, oid);
    enc_uint(b, 1, 1, pid);
    if (idx >= 0) enc_uint(b, 2, 1, (uint32_t)idx);
    enc_fixed(b, 3, 1, dev <= ANY_INSTANCE ? (uint32_t)T_DEVICE << 22 | dev : dev);
}

/* ---- the simulated controllers ---- */

static device_t *find_dev(uint32_t inst)
{
    for (int i = 0; i < g_ndevs; i++)
        if (g_devs[i]->inst == inst) return g_devs[i];
    return NULL;
}

static obj_t *find_obj(device_t *d, uint32_t oid)
{
    for (int i = 0; i < d->nobjs; i++)
        if (d->objs[i]->oid == oid) return d->objs[i];
    return NULL;
}

static prop_t *find_prop(obj_t *o, uint32_t pid)
{
    for (int i = 0; o && i < o->nprops; i++)
        if (o->props[i].id == pid) return &o->props[i];
    return NULL;
}

static void clear_prop(prop_t *p)
{
    for (int i = 0; i < p->count; i++) free(p->el[i].p);
    free(p->el);
    p->el = NULL;
    p->count = 0;
}

/* Returns the property emptied, adding it if needed. */
static prop_t *set_prop(obj_t *o, uint32_t pid, int is_array)
{
    prop_t *p = find_prop(o, pid);
    if (!p) {
        o->props = xrealloc(o->props, (o->nprops + 1) * sizeof *o->props);
        p = memset(&o->props[o->nprops++], 0, sizeof *p);
        p->id = pid;
    }
    clear_prop(p);
    p->is_array = is_array;
    return p;
}

static void add_elem(prop_t *p, const buf_t *v)
{
    p->el = xrealloc(p->el, (p->count + 1) * sizeof *p->el);
    memset(&p->el[p->count], 0, sizeof *p->el);
    put(&p->el[p->count++], v->p, v->n);
}

static void set_elem(prop_t *p, int at, const buf_t *v)
{
    p->el[at].n = 0;
    put(&p->el[at], v->p, v->n);
}

static void set_scalar(obj_t *o, uint32_t pid, const buf_t *v) { add_elem(set_prop(o, pid, 0), v); }

static void set_uint(obj_t *o, uint32_t pid, int tag, uint32_t val)
{
    buf_t v = {0};
    enc_uint(&v, tag, 0, val);
    set_scalar(o, pid, &v);
    free(v.p);
}

static obj_t *new_obj(uint32_t oid)
{
    obj_t *o = calloc(1, sizeof *o);
    buf_t v = {0};
    char name[32];
    if (!o) abort();
    o->oid = oid;
    enc_fixed(&v, 12, 0, oid);
    set_scalar(o, P_OID, &v);
    set_uint(o, P_TYPE, 9, oid >> 22);
    v.n = 0;
    snprintf(name, sizeof name, "OBJ-%u-%u", oid >> 22, oid & ANY_INSTANCE);
    enc_string(&v, name, strlen(name));
    set_scalar(o, P_NAME, &v);
    free(v.p);
    return o;
}

static void free_obj(obj_t *o)
{
    for (int i = 0; i < o->nprops; i++) clear_prop(&o->props[i]);
    free(o->props);
    free(o->file.p);
    free(o);
}

static void add_obj(device_t *d, obj_t *o)
{
    d->objs = xrealloc(d->objs, (d->nobjs + 1) * sizeof *d->objs);
    d->objs[d->nobjs++] = o;
}

static void sync_object_list(device_t *d)
{
    prop_t *p = set_prop(d->objs[0], P_OBJECT_LIST, 1);
    buf_t v = {0};
    for (int i = 0; i < d->nobjs; i++) {
        v.n = 0;
        enc_fixed(&v, 12, 0, d->objs[i]->oid);
        add_elem(p, &v);
    }
    free(v.p);
}

static void free_devices(void)
{
    for (int i = 0; i < g_ndevs; i++) {
        for (int j = 0; j < g_devs[i]->nobjs; j++) free_obj(g_devs[i]->objs[j]);
        free(g_devs[i]->objs);
        free(g_devs[i]->password);
        free(g_devs[i]);
    }
    free(g_devs);
    g_devs = NULL;
    g_ndevs = 0;
}

/* Encodes the whole value, one array element, or (index 0) the array size. */
static int read_prop(device_t *d, uint32_t oid, uint32_t pid, int idx, buf_t *out)
{
    obj_t *o = find_obj(d, oid);
    prop_t *p = find_prop(o, pid);
    if (!o) return ERR(1, 31);
    if (!p) return ERR(2, 32);
    if (idx < 0) {
        for (int i = 0; i < p->count; i++) put(out, p->el[i].p, p->el[i].n);
        return 0;
    }
    if (!p->is_array) return ERR(2, 50);
    if (idx > p->count) return ERR(2, 42);
    if (idx == 0)
        enc_uint(out, 2, 0, p->count);
    else
        put(out, p->el[idx - 1].p, p->el[idx - 1].n);
    return 0;
}

static int is_null(const buf_t *v) { return v->n == 1 && v->p[0] == 0; }

/* A write keeps the application tag of the stored value (context-tagged values are free). */
static int same_type(const buf_t *old, const buf_t *v)
{
    return !old->n || !v->n || (old->p[0] & 8) || (v->p[0] & 8) || old->p[0] >> 4 == v->p[0] >> 4;
}

static void update_present_value(obj_t *o)
{
    prop_t *pa = find_prop(o, P_PRIORITY), *rd = find_prop(o, P_RELINQUISH);
    const buf_t *v = rd && rd->count ? &rd->el[0] : NULL;
    for (int i = pa->count - 1; i >= 0; i--) v = is_null(&pa->el[i]) ? v : &pa->el[i];
    if (v) set_scalar(o, P_PV, v);
}

static int write_prop(device_t *d, uint32_t oid, uint32_t pid, int idx, const buf_t *v)
{
    static const uint32_t read_only[] = {36, P_OID, P_OBJECT_LIST, P_TYPE, 96, 97, 111};
    obj_t *o = find_obj(d, oid);
    prop_t *pa = find_prop(o, P_PRIORITY), *p = find_prop(o, pid);
    int at = 0;
    if (!o) return ERR(1, 31);
    for (size_t i = 0; i < COUNT(read_only); i++)
        if (pid == read_only[i]) return ERR(2, 40);
    if (pa && pa->count && (pid == P_PV || pid == P_PRIORITY)) {
        int slot = pid == P_PV ? pa->count : idx;
        prop_t *ref = find_prop(o, P_RELINQUISH) ? find_prop(o, P_RELINQUISH) : find_prop(o, P_PV);
        if (slot < 1 || slot > pa->count) return ERR(2, 42);
        if (!is_null(v) && ref && ref->count && !same_type(&ref->el[0], v)) return ERR(2, 9);
        set_elem(pa, slot - 1, v);
        update_present_value(o);
        return 0;
    }
    if (!p) return ERR(2, 32);
    if (p->is_array && (idx < 1 || idx > p->count)) return ERR(2, 42);
    if (!p->is_array && idx >= 0) return ERR(2, 50);
    at = p->is_array ? idx - 1 : 0;
    if (is_null(v) || !same_type(&p->el[at], v)) return ERR(2, 9);
    set_elem(p, at, v);
    if (pid == P_FILE_SIZE && oid >> 22 == T_FILE && v->n == 2 && v->p[1] < o->file.n)
        o->file.n = v->p[1]; /* e.g. 0 before a download */
    return 0;
}

/* ---- request payloads from the managed side ---- */

/* StringData in one of the accepted layouts; returns its size. Latin-1 (or UTF-16LE text of
 * Latin-1 characters when utf16_ok) becomes UTF-8. */
static size_t parse_string_data(const uint8_t *p, int utf16_ok, buf_t *out)
{
    uint32_t a = rd32(p), b = rd32(p + 4), n = a == b + 8 ? b : a, step = 1;
    const uint8_t *s = a == b + 8 || b == a + 8 ? p + 8 : p + 4;
    buf_t text = {0};
    if (n > 0xFFFF) n = 0;
    if (utf16_ok && n >= 2 && n % 2 == 0) {
        step = 2;
        for (uint32_t i = 1; i < n; i += 2) step = s[i] ? 1 : step;
    }
    for (uint32_t i = 0; i < n; i += step) {
        if (s[i] < 0x80)
            put1(&text, s[i]);
        else
            put1(&text, 0xC0 | s[i] >> 6), put1(&text, 0x80 | (s[i] & 0x3F));
    }
    enc_string(out, text.p, text.n);
    free(text.p);
    return n + 8;
}

/* One value of datatype `type`; `create` selects the CreateObject widths. Sets *used. */
static int parse_payload(uint32_t type, const uint8_t *p, int create, buf_t *out, size_t *used)
{
    uint32_t u = rd32(p);
    float f;
    *used = 4;
    switch (type) {
    case 0: *used = 1; put1(out, 0x00); return 0;
    case 1: *used = 1; put1(out, p[0] ? 0x11 : 0x10); return 0;
    case 2: enc_uint(out, 2, 0, u); return 0;
    case 3: enc_fixed(out, 3, 0, u); return 0;
    case 4: memcpy(&f, &u, 4); enc_real(out, f); return 0;
    case 9: *used = create ? 4 : 1; enc_uint(out, 9, 0, create ? u : p[0]); return 0;
    case 12: enc_fixed(out, 12, 0, u); return 0;
    case 7: *used = parse_string_data(p, create, out); return 0;
    case 29:
        *used = 16;
        enc_dev_obj_prop_ref(out, u, rd32(p + 4), (int32_t)rd32(p + 8), rd32(p + 12));
        return 0;
    case 15: /* AnyPrimitive: type code (4) | value (4) */
        if (u != 2 && u != 4 && u != 9) return ERR(2, 9);
        parse_payload(u, p + 4, 1, out, used);
        *used = 8;
        return 0;
    default:
        return ERR(2, 9);
    }
}

/* ---- answers and the worker thread ---- */

static void schedule(int msg, uint32_t a2, int a3, long delay)
{
    ev_t *e = calloc(1, sizeof *e), **pp = &g_events;
    if (!e) abort();
    *e = (ev_t){NULL, now_ms() + delay, msg, a2, a3};
    while (*pp && (*pp)->due <= e->due) pp = &(*pp)->next;
    e->next = *pp;
    *pp = e;
    pthread_cond_signal(&g_wake);
}

static void answer(int msg, int id, const buf_t *b)
{
    resp_t *r = calloc(1, sizeof *r), **pp = &g_resps;
    if (!r) abort();
    r->id = id;
    put(&r->data, b->p, b->n);
    while (*pp) pp = &(*pp)->next;
    *pp = r;
    if (g_trace) {
        trace("answer 0x%04X id %d:", msg, id);
        for (size_t i = 0; i < b->n; i++) fprintf(stderr, " %02X", b->p[i]);
        fputc('\n', stderr);
    }
    schedule(msg, (uint32_t)b->n, id, g_delay_ms);
}

static void *worker(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&g_lock);
    while (g_running) {
        long long wait = g_events ? g_events->due - now_ms() : -1;
        if (!g_events) {
            pthread_cond_wait(&g_wake, &g_lock);
        } else if (wait > 0) {
            struct timespec ts;
            clock_gettime(CLOCK_MONOTONIC, &ts);
            ts.tv_nsec += (wait % 1000) * 1000000;
            ts.tv_sec += wait / 1000 + ts.tv_nsec / 1000000000;
            ts.tv_nsec %= 1000000000;
            pthread_cond_timedwait(&g_wake, &g_lock, &ts);
        } else {
            ev_t *e = g_events;
            callback_t cb = g_cb;
            g_events = e->next;
            pthread_mutex_unlock(&g_lock); /* the callback may call back into the stack */
            if (cb) cb(e->msg, e->a2, e->a3);
            free(e);
            pthread_mutex_lock(&g_lock);
        }
    }
    pthread_mutex_unlock(&g_lock);
    return NULL;
}

/* Takes the lock and returns a new request id and the device (NULL: not in the data file), or
 * -1 (lock not held) before initialize. */
static int begin_request(const char *what, uint32_t device, device_t **d)
{
    pthread_mutex_lock(&g_lock);
    if (!g_running) {
        pthread_mutex_unlock(&g_lock);
        return -1;
    }
    if (g_next_id == INT_MAX) g_next_id = 0;
    *d = find_dev(device);
    trace("%s id %d device %u\n", what, g_next_id + 1, device);
    return ++g_next_id;
}

/* Stores and schedules the answer (or a timeout when d is NULL), then releases the lock. */
static int end_request(device_t *d, int msg, int id, buf_t *out)
{
    if (d) {
        answer(msg, id, out);
    } else {
        trace("timeout id %d\n", id);
        schedule(MSG_TIMEOUT, 0, id, g_timeout_ms);
    }
    pthread_mutex_unlock(&g_lock);
    free(out->p);
    return id;
}

/* ---- data file ---- */

static const struct { const char *name; uint32_t id; } prop_names[] = {
    {"active-text", 4}, {"apdu-timeout", 11}, {"application-software-version", 12},
    {"cov-increment", 22}, {"description", 28}, {"event-state", 36}, {"file-access-method", 41},
    {"file-size", 42}, {"file-type", 43}, {"firmware-revision", 44}, {"inactive-text", 46},
    {"local-date", 56}, {"local-time", 57}, {"location", 58}, {"max-apdu-length-accepted", 62},
    {"max-pres-value", 65}, {"min-pres-value", 69}, {"model-name", 70},
    {"number-of-apdu-retries", 73}, {"number-of-states", 74}, {"object-identifier", 75},
    {"object-list", 76}, {"object-name", 77}, {"object-type", 79}, {"out-of-service", 81},
    {"polarity", 84}, {"present-value", 85}, {"priority-array", 87},
    {"protocol-object-types-supported", 96}, {"protocol-services-supported", 97},
    {"protocol-version", 98}, {"read-only", 99}, {"reliability", 103},
    {"relinquish-default", 104}, {"resolution", 106}, {"segmentation-supported", 107},
    {"state-text", 110}, {"status-flags", 111}, {"system-status", 112}, {"units", 117},
    {"utc-offset", 119}, {"vendor-identifier", 120}, {"vendor-name", 121},
    {"log-device-object-property", 132}, {"protocol-revision", 139},
    {"configuration-files", 154}, {"database-revision", 155},
};

static const struct { const char *name, *alias; uint32_t type; } type_names[] = {
    {"analog-input", "ai", 0}, {"analog-output", "ao", 1}, {"analog-value", "av", 2},
    {"binary-input", "bi", 3}, {"binary-output", "bo", 4}, {"binary-value", "bv", 5},
    {"calendar", "cal", 6}, {"device", "dev", 8}, {"file", "file", 10}, {"loop", "loop", 12},
    {"multi-state-input", "mi", 13}, {"multi-state-output", "mo", 14},
    {"notification-class", "nc", 15}, {"schedule", "sch", 17}, {"multi-state-value", "mv", 19},
    {"trend-log", "tl", 20}, {"accumulator", "acc", 23},
};

static int lookup_number(const char *s, uint32_t *out)
{
    char *end;
    unsigned long v = isdigit((unsigned char)*s) ? strtoul(s, &end, 10) : 0;
    if (!isdigit((unsigned char)*s) || *end || v > UINT32_MAX) return -1;
    *out = (uint32_t)v;
    return 0;
}

static int lookup_prop(const char *s, uint32_t *id)
{
    for (size_t i = 0; i < COUNT(prop_names); i++)
        if (!strcmp(s, prop_names[i].name)) return *id = prop_names[i].id, 0;
    return lookup_number(s, id);
}

static int lookup_type(const char *s, uint32_t *type)
{
    for (size_t i = 0; i < COUNT(type_names); i++)
        if (!strcmp(s, type_names[i].name) || !strcmp(s, type_names[i].alias))
            return *type = type_names[i].type, 0;
    return lookup_number(s, type) || *type > 1023 ? -1 : 0;
}

typedef struct { char *s[256]; int quoted[256], n; char *store; } toks_t;

/* Splits a line into words, "quoted strings" (\" and \\ escapes) and the characters [ ] = ;
 * copied into t->store, which holds 2 * strlen(line) + 2 bytes. */
static int tokenize(const char *r, toks_t *t)
{
    char *w = t->store;
    for (t->n = 0; *r && *r != '#'; *w++ = 0) {
        if (isspace((unsigned char)*r)) {
            r++;
            continue;
        }
        if (t->n == 256) return -1;
        t->quoted[t->n] = *r == '"';
        t->s[t->n++] = w;
        if (*r == '"') {
            for (r++; *r && *r != '"'; r++) *w++ = *r == '\\' && r[1] ? *++r : *r;
            if (!*r++) return -1;
        } else if (strchr("[]=;", *r)) {
            *w++ = *r++;
        } else {
            while (*r && !isspace((unsigned char)*r) && !strchr("[]=;#\"", *r)) *w++ = *r++;
        }
    }
    return 0;
}

static int parse_hex(const char *s, buf_t *out)
{
    unsigned v;
    if (strlen(s) % 2 || strspn(s, "0123456789abcdefABCDEF") != strlen(s)) return -1;
    for (; *s; s += 2) {
        sscanf(s, "%2x", &v);
        put1(out, v);
    }
    return 0;
}

static float parse_real(const char *s, int *ok)
{
    static locale_t c_locale;
    char *end;
    double d;
    if (!c_locale) c_locale = newlocale(LC_ALL_MASK, "C", (locale_t)0);
    d = strtod_l(s, &end, c_locale);
    *ok = end != s && !*end;
    return (float)d;
}

/* Parses the value at t->s[*i] (tokens before `end`) and adds it to p, N times for "N*...". */
static int parse_value(toks_t *t, int *i, int end, prop_t *p)
{
    const char *kw = t->s[*i], *arg;
    char *star, *e;
    int repeat = 1, ok = 1, need = 1;
    uint32_t n = 0, type = 0;
    buf_t v = {0};
    if (!t->quoted[*i] && isdigit((unsigned char)*kw) && (star = strchr(kw, '*')))
        repeat = atoi(kw), kw = star + 1;
    if (t->quoted[*i] || !strcmp(kw, "null") || !strcmp(kw, "true") || !strcmp(kw, "false"))
        need = 0;
    else if (!strcmp(kw, "oid"))
        need = 2;
    if (*i + need >= end || repeat < 1) return -1;
    arg = t->s[*i + 1];
    if (t->quoted[*i]) {
        enc_string(&v, kw, strlen(kw));
    } else if (!strcmp(kw, "null")) {
        put1(&v, 0x00);
    } else if (!strcmp(kw, "true") || !strcmp(kw, "false")) {
        put1(&v, kw[0] == 't' ? 0x11 : 0x10);
    } else if (!strcmp(kw, "real")) {
        enc_real(&v, parse_real(arg, &ok));
    } else if (!strcmp(kw, "uint") || !strcmp(kw, "enum")) {
        ok = !lookup_number(arg, &n);
        enc_uint(&v, kw[0] == 'u' ? 2 : 9, 0, n);
    } else if (!strcmp(kw, "int")) {
        long x = strtol(arg, &e, 10);
        ok = e != arg && !*e;
        enc_fixed(&v, 3, 0, (uint32_t)(int32_t)x);
    } else if (!strcmp(kw, "bits")) {
        ok = strspn(arg, "01") == strlen(arg);
        enc_bits(&v, arg, strlen(arg));
    } else if (!strcmp(kw, "oid")) {
        ok = !lookup_type(arg, &type) && !lookup_number(t->s[*i + 2], &n) && n <= ANY_INSTANCE;
        enc_fixed(&v, 12, 0, type << 22 | n);
    } else {
        ok = !strcmp(kw, "raw") && !parse_hex(arg, &v);
    }
    while (ok && repeat--) add_elem(p, &v);
    free(v.p);
    *i += 1 + need;
    return ok ? 0 : -1;
}

/* One statement, tokens a..b-1; returns an error text or NULL. */
static const char *parse_statement(toks_t *t, int a, int b, device_t **dev, obj_t **obj)
{
    char **s = t->s + a;
    int argc = b - a, is_array, i, end;
    uint32_t n, type, pid;
    prop_t *p;
    if (!strcmp(s[0], "set")) {
        if (argc != 3 || lookup_number(s[2], &n)) return "expected: set <option> <milliseconds>";
        if (!strcmp(s[1], "response-delay-ms")) return g_delay_ms = n, NULL;
        if (!strcmp(s[1], "timeout-ms")) return g_timeout_ms = n, NULL;
        return "unknown option";
    }
    if (!strcmp(s[0], "device")) {
        if ((argc != 2 && argc != 4) || (argc == 4 && strcmp(s[2], "password")) ||
            lookup_number(s[1], &n) || n >= ANY_INSTANCE)
            return "expected: device <instance> [password \"pw\"]";
        if (find_dev(n)) return "duplicate device";
        if (!(*dev = calloc(1, sizeof **dev))) abort();
        (*dev)->inst = n;
        (*dev)->password = argc == 4 ? strdup(s[3]) : NULL;
        g_devs = xrealloc(g_devs, (g_ndevs + 1) * sizeof *g_devs);
        g_devs[g_ndevs++] = *dev;
        add_obj(*dev, *obj = new_obj((uint32_t)T_DEVICE << 22 | n));
        return NULL;
    }
    if (!strcmp(s[0], "object")) {
        *obj = NULL;
        if (!*dev) return "object before any device";
        if (argc != 3 || lookup_type(s[1], &type) || type == T_DEVICE ||
            lookup_number(s[2], &n) || n >= ANY_INSTANCE)
            return "expected: object <type> <instance>";
        if (find_obj(*dev, type << 22 | n)) return "duplicate object";
        add_obj(*dev, *obj = new_obj(type << 22 | n));
        return NULL;
    }
    if (argc < 3 || strcmp(s[1], "=") || lookup_prop(s[0], &pid))
        return "expected: <property> = <value>";
    if (!*obj) return "property outside an object";
    is_array = !t->quoted[a + 2] && !strcmp(s[2], "[");
    if (is_array && (t->quoted[b - 1] || strcmp(t->s[b - 1], "]"))) return "missing ]";
    p = set_prop(*obj, pid, is_array);
    for (i = a + 2 + is_array, end = is_array ? b - 1 : b; i < end;)
        if (parse_value(t, &i, end, p)) return "bad value";
    return is_array || p->count == 1 ? NULL : "expected one value (or [ ] for an array)";
}

static FILE *open_devices_file(char *path, size_t size)
{
    const char *env = getenv("BACSTACK_DEVICES"), *slash;
    Dl_info info;
    FILE *f;
    if (env && *env) {
        if ((f = fopen(env, "r"))) return snprintf(path, size, "%s", env), f;
        fprintf(stderr, "bacstack: cannot open %s\n", env);
    }
    if (dladdr((void *)&open_devices_file, &info) && info.dli_fname &&
        (slash = strrchr(info.dli_fname, '/'))) {
        snprintf(path, size, "%.*s/bacstack-devices.txt", (int)(slash - info.dli_fname),
                 info.dli_fname);
        if ((f = fopen(path, "r"))) return f;
    }
    snprintf(path, size, "bacstack-devices.txt");
    return fopen(path, "r");
}

static void load_devices(void)
{
    char path[4096], *line = NULL;
    const char *err;
    size_t cap = 0;
    int lineno = 0;
    device_t *dev = NULL;
    obj_t *obj = NULL;
    toks_t t = {0};
    FILE *f = open_devices_file(path, sizeof path);
    if (!f) {
        fprintf(stderr, "bacstack: no data file found; the network has no devices\n");
        return;
    }
    while (getline(&line, &cap, f) > 0) {
        lineno++;
        t.store = xrealloc(t.store, 2 * strlen(line) + 2);
        if (tokenize(line, &t)) {
            fprintf(stderr, "bacstack: %s:%d: unreadable line\n", path, lineno);
            continue;
        }
        for (int a = 0, b; a < t.n; a = b + 1) {
            for (b = a; b < t.n && (t.quoted[b] || strcmp(t.s[b], ";"));) b++;
            if (b > a && (err = parse_statement(&t, a, b, &dev, &obj)))
                fprintf(stderr, "bacstack: %s:%d: %s\n", path, lineno, err);
        }
    }
    free(line);
    free(t.store);
    fclose(f);
    for (int i = 0; i < g_ndevs; i++) sync_object_list(g_devs[i]);
    trace("%d device(s) from %s\n", g_ndevs, path);
}

/* ---- exported functions ---- */

EXPORT void Htsl_RegisterCallBackToApp(void *cb)
{
    pthread_mutex_lock(&g_lock);
    g_cb = (callback_t)cb;
    pthread_mutex_unlock(&g_lock);
}

/* The datalink settings mean nothing to the simulation. */
EXPORT void BACStack_WriteStackProperties(uint8_t *data, const char *com, int com_len,
                                          uint32_t ip, uint32_t mask, uint16_t port)
{
    (void)data, (void)com, (void)com_len, (void)ip, (void)mask, (void)port;
}

EXPORT void BacstackInitialize(int unused)
{
    pthread_condattr_t attr;
    (void)unused;
    pthread_mutex_lock(&g_lock);
    if (!g_running) {
        g_trace = getenv("BACSTACK_TRACE") != NULL;
        g_delay_ms = 20;
        g_timeout_ms = 300;
        load_devices();
        pthread_condattr_init(&attr);
        pthread_condattr_setclock(&attr, CLOCK_MONOTONIC);
        pthread_cond_init(&g_wake, &attr);
        pthread_condattr_destroy(&attr);
        g_running = !pthread_create(&g_worker, NULL, worker, NULL);
        if (!g_running) fprintf(stderr, "bacstack: cannot start the worker thread\n");
    }
    pthread_mutex_unlock(&g_lock);
}

EXPORT void BacstackDeInitialize(void)
{
    pthread_mutex_lock(&g_lock);
    if (!g_running) {
        pthread_mutex_unlock(&g_lock);
        return;
    }
    g_running = 0;
    pthread_cond_signal(&g_wake);
    pthread_mutex_unlock(&g_lock);
    if (pthread_equal(pthread_self(), g_worker))
        pthread_detach(g_worker);
    else
        pthread_join(g_worker, NULL);
    pthread_mutex_lock(&g_lock);
    for (ev_t *e; (e = g_events); free(e)) g_events = e->next;
    for (resp_t *r; (r = g_resps); free(r)) g_resps = r->next, free(r->data.p);
    free_devices();
    pthread_cond_destroy(&g_wake);
    pthread_mutex_unlock(&g_lock);
}

EXPORT void TransmitWhoIs(uint32_t low, uint32_t high)
{
    pthread_mutex_lock(&g_lock);
    trace("who-is %u..%u\n", low, high);
    for (int i = 0; g_running && i < g_ndevs; i++)
        if (g_devs[i]->inst >= low && g_devs[i]->inst <= high)
            schedule(MSG_IAM, 0, (int)g_devs[i]->inst, g_delay_ms);
    pthread_mutex_unlock(&g_lock);
}

EXPORT int BacstackReadRequest(uint32_t device, uint32_t oid, uint32_t pid, int idx)
{
    device_t *d;
    int id = begin_request("read-property", device, &d), err;
    buf_t v = {0}, out = {0};
    if (id < 0) return id;
    if (d && (err = read_prop(d, oid, pid, idx, &v))) {
        enc_header(&out, 0x50, id, SVC_RP);
        enc_error(&out, err);
    } else if (d) {
        enc_header(&out, 0x30, id, SVC_RP);
        enc_fixed(&out, 0, 1, oid);
        enc_uint(&out, 1, 1, pid);
        if (idx >= 0) enc_uint(&out, 2, 1, (uint32_t)idx);
        put1(&out, 0x3E);
        put(&out, v.p, v.n);
        put1(&out, 0x3F);
    }
    free(v.p);
    return end_request(d, MSG_RP, id, &out);
}

static void rpm_result(buf_t *out, device_t *d, uint32_t oid, uint32_t pid, int idx)
{
    buf_t v = {0};
    int err = read_prop(d, oid, pid, idx, &v);
    enc_uint(out, 2, 1, pid);
    if (idx >= 0) enc_uint(out, 3, 1, (uint32_t)idx);
    put1(out, err ? 0x5E : 0x4E);
    if (err)
        enc_error(out, err);
    else
        put(out, v.p, v.n);
    put1(out, err ? 0x5F : 0x4F);
    free(v.p);
}

/* req: "objectId,propertyId,arrayIndex;" repeated, decimal. */
EXPORT int BacstackReadMultipleRequest(uint32_t device, const char *req)
{
    device_t *d;
    int id = begin_request("read-property-multiple", device, &d), count = 0;
    long long cur = -1;
    buf_t out = {0};
    if (id < 0) return id;
    if (!d) return end_request(d, MSG_RPM, id, &out);
    enc_header(&out, 0x30, id, SVC_RPM);
    for (const char *s = req; s && *s; s = strchr(s, ';'), s = s ? s + 1 : NULL) {
        unsigned oid, pid;
        int idx;
        obj_t *o;
        if (sscanf(s, "%u,%u,%d", &oid, &pid, &idx) != 3) continue;
        if (cur != oid) {
            if (cur >= 0) put1(&out, 0x1F);
            enc_fixed(&out, 0, 1, oid);
            put1(&out, 0x1E);
            cur = oid;
        }
        if (pid == P_ALL && (o = find_obj(d, oid)))
            for (int i = 0; i < o->nprops; i++) rpm_result(&out, d, oid, o->props[i].id, -1);
        else
            rpm_result(&out, d, oid, pid, idx);
        count++;
    }
    if (cur >= 0) put1(&out, 0x1F);
    if (!count) {
        out.n = 0;
        enc_header(&out, 0x50, id, SVC_RPM);
        enc_error(&out, ERR(5, 16));
    }
    return end_request(d, MSG_RPM, id, &out);
}

EXPORT int BACStack_WriteRequest(uint32_t device, uint32_t oid, uint32_t pid, uint32_t type,
                                 int idx, const uint8_t *value)
{
    device_t *d;
    int id = begin_request("write-property", device, &d), err;
    buf_t v = {0}, out = {0};
    size_t used;
    if (id < 0) return id;
    if (d) {
        err = value ? parse_payload(type, value, 0, &v, &used) : ERR(2, 9);
        if (!err) err = write_prop(d, oid, pid, idx, &v);
        enc_header(&out, err ? 0x50 : 0x20, id, SVC_WP);
        if (err) enc_error(&out, err);
    }
    free(v.p);
    return end_request(d, MSG_ACK, id, &out);
}

EXPORT int ReadDataRaw(int id, uint8_t *buf)
{
    int n = 0;
    pthread_mutex_lock(&g_lock);
    for (resp_t **pp = &g_resps, *r; (r = *pp); pp = &r->next) {
        if (r->id != id) continue;
        if (buf) memcpy(buf, r->data.p, r->data.n);
        n = (int)r->data.n;
        *pp = r->next;
        free(r->data.p);
        free(r);
        break;
    }
    pthread_mutex_unlock(&g_lock);
    return n;
}

EXPORT int BACStack_ReinitializeDevice(uint32_t device, const char *password, uint16_t state)
{
    device_t *d;
    int id = begin_request("reinitialize-device", device, &d), bad;
    buf_t out = {0};
    if (id < 0) return id;
    if (d) {
        bad = d->password && (!password || strcmp(password, d->password));
        enc_header(&out, bad ? 0x50 : 0x20, id, SVC_REINIT);
        if (bad) enc_error(&out, ERR(4, 26));
        else if ((state >= 4 && state <= 6) || state == 132 || state == 133)
            d->restoring = state == 4 || state == 132; /* start/end/abort restore, firmware start/end */
    }
    return end_request(d, MSG_ACK, id, &out);
}

/* A device with a password refuses file writes outside a restore. */
EXPORT int BACStack_Atomicwritefile(uint32_t device, uint32_t file, uint32_t access,
                                    uint32_t start, uint32_t count, const uint8_t *data)
{
    device_t *d;
    int id = begin_request("atomic-write-file", device, &d), err = 0;
    obj_t *o = NULL;
    buf_t out = {0};
    size_t size;
    (void)access;
    if (id < 0) return id;
    if (!d) return end_request(d, MSG_FILE, id, &out);
    if (!(o = find_obj(d, (uint32_t)T_FILE << 22 | file)))
        err = ERR(1, 31);
    else if (d->password && !d->restoring)
        err = ERR(1, 5);
    else if (start == UINT32_MAX) /* -1: append */
        start = (uint32_t)o->file.n;
    if (!err && (start > o->file.n || (count && !data))) err = ERR(5, 11);
    if (err) {
        enc_header(&out, 0x50, id, SVC_FILE);
        enc_error(&out, err);
        return end_request(d, MSG_FILE, id, &out);
    }
    size = o->file.n;
    o->file.n = start;
    put(&o->file, data, count);
    if (o->file.n < size) o->file.n = size;
    set_uint(o, P_FILE_SIZE, 2, (uint32_t)o->file.n);
    put1(&out, 0x30);
    return end_request(d, MSG_FILE, id, &out);
}

EXPORT int BACStack_CreateObject(uint32_t device, uint32_t oid, uint32_t nprops,
                                 const uint8_t *props)
{
    device_t *d;
    int id = begin_request("create-object", device, &d), err = 0;
    uint32_t type = oid >> 22, inst = oid & ANY_INSTANCE;
    obj_t *o = NULL;
    prop_t *files;
    buf_t out = {0}, v = {0};
    size_t used;
    if (id < 0) return id;
    if (!d) return end_request(d, MSG_CREATE, id, &out);
    if (inst == ANY_INSTANCE) /* the first free instance */
        for (inst = 1; find_obj(d, type << 22 | inst);) inst++;
    oid = type << 22 | inst;
    if (type == T_DEVICE || find_obj(d, oid))
        err = ERR(1, 24);
    else
        o = new_obj(oid);
    for (uint32_t i = 0; !err && props && i < nprops; i++, props += 5 + used) {
        uint32_t pid = rd32(props);
        v.n = 0;
        if (!(err = parse_payload(props[4], props + 5, 1, &v, &used)) && pid != P_OID &&
            pid != P_TYPE)
            set_scalar(o, pid, &v);
    }
    if (err) {
        if (o) free_obj(o);
        enc_header(&out, 0x50, id, SVC_CREATE);
        put1(&out, 0x0E);
        enc_error(&out, err);
        put1(&out, 0x0F);
    } else {
        if (type == T_FILE && !find_prop(o, P_FILE_SIZE)) set_uint(o, P_FILE_SIZE, 2, 0);
        add_obj(d, o);
        sync_object_list(d);
        files = find_prop(d->objs[0], P_CONFIG_FILES);
        v.n = 0;
        enc_fixed(&v, 12, 0, oid);
        if (type == T_FILE && files && files->is_array) add_elem(files, &v);
        enc_header(&out, 0x30, id, SVC_CREATE);
        put(&out, v.p, v.n);
    }
    free(v.p);
    return end_request(d, MSG_CREATE, id, &out);
}
