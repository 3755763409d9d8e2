/*
 * Stand-in for everything native that the managed assemblies call: the program's native core
 * (time units, MBT, stripe ids, the tempo list, samples-time text, songs, loading, editing, locks,
 * std containers, boost::shared_ptr, surround types and speakers, std::string), the plug-in's
 * surround panner effect, the C runtime (new, delete, pointer encoding, _cexit) and Win32 windows
 * on X11. The real native side is not available here. The StandIn... functions
 * let the examples and tests play the host. Conventions: 44100 Hz, 120 BPM, 4/4, ticks per
 * quarter from the host setting (960 unless changed).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>

#define SAMPLE_RATE 44100

/* ---- C runtime ---- */

void *new(unsigned int size) { return calloc(1, size ? size : 1); }
void delete(void *block) { free(block); }

static uintptr_t pointer_cookie(void)
{
    static uintptr_t cookie;
    if (!cookie)
        cookie = ((uintptr_t)&cookie * 2654435761u) | 1;
    return cookie;
}

void *_encode_pointer(void *p) { return (void *)((uintptr_t)p ^ pointer_cookie()); }
void *_decode_pointer(void *p) { return (void *)((uintptr_t)p ^ pointer_cookie()); }
void *_encoded_null(void) { return _encode_pointer(NULL); }
void _cexit(void) { fflush(NULL); }

/* ---- std::string: 28 bytes, text and length first ---- */

#pragma pack(push, 4)
typedef struct { char *data; size_t size; char rest[12]; } std_string;
#pragma pack(pop)
_Static_assert(sizeof(std_string) == 28, "std::string is 28 bytes");

static std_string *string_assign(std_string *s, const char *text)
{
    s->size = strlen(text);
    s->data = malloc(s->size + 1);
    memcpy(s->data, text, s->size + 1);
    return s;
}

const char *StringCStr(std_string *s) { return s->data ? s->data : ""; }
void DestroyString(std_string *s) { free(s->data); s->data = NULL; s->size = 0; }

std_string *AssignString(std_string *target, std_string *source)
{
    char *old = target->data;
    string_assign(target, StringCStr(source));
    free(old);
    return target;
}

/* ---- time units, MBT, stripe ids ---- */

typedef struct { int64_t inSample; } TimeUnit;
typedef struct { TimeUnit start, end, length; } TimeUnitSpan;
typedef struct { int measure, beat, tick; } MBT;
typedef struct { int mode, order; } StripeID;

static int ticks_per_quarter = 960;

int *TicksPerQuarterSetting(void) { return &ticks_per_quarter; }

static int64_t mbt_samples(int measure, int beat, int tick)
{
    int64_t tpq = ticks_per_quarter < 1 ? 1 : ticks_per_quarter;
    int64_t ticks = ((int64_t)(measure - 1) * 4 + (beat - 1)) * tpq + tick;
    /* 120 BPM: a quarter is half a second */
    return ticks * (SAMPLE_RATE / 2) / tpq;
}

TimeUnit *ConstructTimeUnitSamples(TimeUnit *t, int64_t samples) { t->inSample = samples; return t; }
TimeUnit *ConstructTimeUnitCopy(TimeUnit *t, TimeUnit *from) { t->inSample = from->inSample; return t; }
TimeUnit *ConstructTimeUnitMbt(TimeUnit *t, MBT *m) { t->inSample = mbt_samples(m->measure, m->beat, m->tick); return t; }
int64_t TimeUnitSamples(TimeUnit *t) { return t->inSample; }

MBT *ConstructMbtValues(MBT *m, int measure, int beat, int tick)
{
    m->measure = measure; m->beat = beat; m->tick = tick;
    return m;
}

StripeID *ConstructStripeIdModeOrder(StripeID *id, int mode, int order)
{
    id->mode = mode; id->order = order;
    return id;
}

/* ---- samples time: format at 0, fps at 4, text at +12 ---- */

enum { OUT_SAMPLES, OUT_MBT, OUT_FRAMES };

#pragma pack(push, 4)
typedef struct { int format; int fps; int reserved; std_string text; } CSamplesTime;
#pragma pack(pop)
_Static_assert(sizeof(CSamplesTime) == 40, "CSamplesTime is 40 bytes");

CSamplesTime *ConstructSamplesTimeDefault(CSamplesTime *st)
{
    memset(st, 0, sizeof *st);
    st->fps = 25;
    return st;
}

void SetSamplesTimeFormat(CSamplesTime *st, int format, int fps) { st->format = format; st->fps = fps; }

/* Keeps the text and returns the samples it names in the current format. */
int64_t ParseSamplesTime(CSamplesTime *st, const char *text)
{
    DestroyString(&st->text);
    string_assign(&st->text, text);
    if (st->format == OUT_MBT) {
        int measure = 1, beat = 1, tick = 0;
        sscanf(text, "%d%*[:.,]%d%*[:.,]%d", &measure, &beat, &tick);
        return mbt_samples(measure, beat, tick);
    }
    int64_t value = strtoll(text, NULL, 10);
    if (st->format == OUT_FRAMES)
        return st->fps > 0 ? value * SAMPLE_RATE / st->fps : 0;
    return value;
}

/* ---- tempo list: an iterator is an index into it ---- */

typedef struct { int kind; int reserved[3]; int tempo; int reserved2; int numerator; int denominator; } TempoChange;
_Static_assert(sizeof(TempoChange) == 32, "TempoChange is 32 bytes");

static TempoChange *tempo_list;
static int tempo_count;

TempoChange *TempoIteratorValue(int *iterator) { return &tempo_list[*iterator]; }

int StandInAddTempoChange(int kind, int tempo, int numerator, int denominator)
{
    tempo_list = realloc(tempo_list, (tempo_count + 1) * sizeof *tempo_list);
    TempoChange change = { kind, { 0 }, tempo, 0, numerator, denominator };
    tempo_list[tempo_count] = change;
    return tempo_count++;
}

/* ---- songs, loading and editing ---- */

typedef struct { char *file; int64_t position; } Track;
typedef struct { Track *tracks; int count; } Song;
typedef struct { char *lastSong; int lastFlag; int loads; TimeUnitSpan lastPaste; int pastes; } Context;

void *StandInCreateContext(void) { return calloc(1, sizeof(Context)); }
void *StandInCreateSong(void) { return calloc(1, sizeof(Song)); }

void LoadSong(Context *context, const char *song, unsigned char flag)
{
    free(context->lastSong);
    context->lastSong = strdup(song);
    context->lastFlag = flag;
    context->loads++;
}

void Paste(Context *context, TimeUnitSpan *span)
{
    context->lastPaste = *span;
    context->pastes++;
}

/* The song last loaded (NULL before any), with its flag and the number of loads. */
const char *StandInLastLoad(Context *context, int *flag, int *loads)
{
    *flag = context->lastFlag;
    *loads = context->loads;
    return context->lastSong;
}

/* The span last pasted; returns the number of pastes. */
int StandInLastPaste(Context *context, TimeUnitSpan *span)
{
    *span = context->lastPaste;
    return context->pastes;
}

int SongChannelCount(Song *song, int mode) { return mode == 0 ? song->count : 0; }

void SongAddAudioTrack(Song *song, const char *file, TimeUnit *position)
{
    song->tracks = realloc(song->tracks, (song->count + 1) * sizeof *song->tracks);
    song->tracks[song->count].file = strdup(file);
    song->tracks[song->count].position = position->inSample;
    song->count++;
}

const char *StandInSongTrackFile(Song *song, int track) { return song->tracks[track].file; }
int64_t StandInSongTrackPosition(Song *song, int track) { return song->tracks[track].position; }

/* ---- read/write locks: counts of held read and write sides ---- */

typedef struct { int readers; int writers; } ReadWriteLock;

void *StandInCreateLock(void) { return calloc(1, sizeof(ReadWriteLock)); }
void EnterReadLock(ReadWriteLock *lock, int timeout) { (void)timeout; lock->readers++; }
void EnterWriteLock(ReadWriteLock *lock, int timeout) { (void)timeout; lock->writers++; }
void ExitReadLock(ReadWriteLock *lock) { lock->readers--; }
void ExitWriteLock(ReadWriteLock *lock) { lock->writers--; }

/* ---- std containers and boost::shared_ptr, on the stand-in's own layouts ---- */

typedef struct ListNode { struct ListNode *next; } ListNode;
typedef struct { ListNode *first; int size; } List;
typedef struct TreeNode { struct TreeNode *left, *right; } TreeNode;
typedef struct { TreeNode *root; int size; } Tree;
typedef struct { int owners; } CountedBlock;
typedef struct { CountedBlock *block; } SharedCount;
#pragma pack(push, 4)
typedef struct { uint32_t stored; SharedCount count; } SharedPtr;
#pragma pack(pop)

void DestroyList(List *list)
{
    while (list->first) {
        ListNode *next = list->first->next;
        free(list->first);
        list->first = next;
    }
    list->size = 0;
}

static void free_tree(TreeNode *node)
{
    if (!node)
        return;
    free_tree(node->left);
    free_tree(node->right);
    free(node);
}

void DestroyTree(Tree *tree)
{
    free_tree(tree->root);
    tree->root = NULL;
    tree->size = 0;
}

void ReleaseSharedCount(SharedCount *count)
{
    if (count->block && --count->block->owners == 0) {
        free(count->block);
        count->block = NULL;
    }
}

void *StandInCreateList(int nodes)
{
    List *list = calloc(1, sizeof *list);
    for (; list->size < nodes; list->size++) {
        ListNode *node = calloc(1, sizeof *node);
        node->next = list->first;
        list->first = node;
    }
    return list;
}

/* Nodes are numbered as in a heap: node i has children 2i+1 and 2i+2. */
static TreeNode *tree_node(int index, int nodes)
{
    if (index >= nodes)
        return NULL;
    TreeNode *node = calloc(1, sizeof *node);
    node->left = tree_node(2 * index + 1, nodes);
    node->right = tree_node(2 * index + 2, nodes);
    return node;
}

void *StandInCreateTree(int nodes)
{
    Tree *tree = calloc(1, sizeof *tree);
    tree->root = tree_node(0, nodes);
    tree->size = nodes;
    return tree;
}

/* The number of nodes still held (-1 when the size does not match them). */
static int tree_count(TreeNode *node) { return node ? 1 + tree_count(node->left) + tree_count(node->right) : 0; }
int StandInTreeSize(Tree *tree) { return tree_count(tree->root) == tree->size ? tree->size : -1; }

int StandInListSize(List *list)
{
    int n = 0;
    for (ListNode *node = list->first; node; node = node->next)
        n++;
    return n == list->size ? n : -1;
}

void *StandInCreateSharedPtr(int owners)
{
    SharedPtr *ptr = calloc(1, sizeof *ptr);
    ptr->count.block = calloc(1, sizeof(CountedBlock));
    ptr->count.block->owners = owners;
    return ptr;
}

int StandInSharedPtrOwners(SharedPtr *ptr) { return ptr->count.block ? ptr->count.block->owners : 0; }

/* ---- surround types and speakers ---- */

typedef struct { char *name; int hasPosition; } SurroundSpeaker;
typedef struct { char *name; SurroundSpeaker **speakers; int count; } SurroundType;

void *StandInCreateSurroundType(const char *name)
{
    SurroundType *type = calloc(1, sizeof *type);
    type->name = strdup(name);
    return type;
}

void StandInAddSpeaker(SurroundType *type, const char *name, int hasPosition)
{
    SurroundSpeaker *speaker = calloc(1, sizeof *speaker);
    speaker->name = strdup(name);
    speaker->hasPosition = hasPosition;
    type->speakers = realloc(type->speakers, (type->count + 1) * sizeof *type->speakers);
    type->speakers[type->count++] = speaker;
}

std_string *SurroundTypeName(SurroundType *type, std_string *name) { return string_assign(name, type->name); }
std_string *SpeakerName(SurroundSpeaker *speaker, std_string *name) { return string_assign(name, speaker->name); }
unsigned char SpeakerHasPosition(SurroundSpeaker *speaker) { return speaker->hasPosition != 0; }
int SurroundTypeSpeakerCount(SurroundType *type) { return type->count; }
SurroundSpeaker *SurroundTypeSpeakerAt(SurroundType *type, int index) { return type->speakers[index]; }

/* ---- the surround panner effect ---- */

typedef struct { SurroundType *surroundType; int commands[64]; int commandCount; } SurroundPanner;

void *StandInCreateEffect(SurroundType *surroundType)
{
    SurroundPanner *effect = calloc(1, sizeof *effect);
    effect->surroundType = surroundType;
    return effect;
}

SurroundType *SurroundPannerSurroundType(SurroundPanner *effect) { return effect->surroundType; }

/* The effect handles an editor command (0 properties, 1 surround configuration); it keeps them. */
void HandleEditorCommand(SurroundPanner *effect, int code)
{
    if (effect->commandCount < 64)
        effect->commands[effect->commandCount++] = code;
}

/* The commands received, oldest first; returns how many. */
int StandInEffectCommands(SurroundPanner *effect, int *commands, int max)
{
    int n = effect->commandCount < max ? effect->commandCount : max;
    memcpy(commands, effect->commands, n * sizeof(int));
    return effect->commandCount;
}

/* ---- Win32 windows on X11: a window handle is an X window; Mono's control window sits in a frame ---- */

typedef struct { void *window; void *parent; int destroyed; } WindowRecord;

static WindowRecord window_records[256];
static int window_record_count;
static Display *display;
static int display_opened;

static int ignore_x_error(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

static Display *x_display(void)
{
    if (!display_opened) {
        display_opened = 1;
        display = XOpenDisplay(NULL);
    }
    return display;
}

static WindowRecord *window_record(void *window)
{
    for (int i = 0; i < window_record_count; i++)
        if (window_records[i].window == window)
            return &window_records[i];
    WindowRecord *r = &window_records[window_record_count < 255 ? window_record_count++ : 255];
    r->window = window; r->parent = NULL; r->destroyed = 0;
    return r;
}

static Window x_parent(Window w)
{
    Window root, parent = 0, *children = NULL;
    unsigned int n;
    if (!XQueryTree(display, w, &root, &parent, &children, &n))
        return 0;
    if (children)
        XFree(children);
    return parent == root ? 0 : parent;
}

/* Moves the window's frame into parent (the root when parent is NULL); returns the previous parent. */
void *SetParent(void *window, void *parent)
{
    WindowRecord *r = window_record(window);
    void *previous = r->parent;
    if (x_display()) {
        XErrorHandler handler = XSetErrorHandler(ignore_x_error);
        Window frame = x_parent((Window)window);
        XWindowAttributes attributes;
        if (frame && XGetWindowAttributes(display, frame, &attributes)) {
            previous = (void *)x_parent(frame);
            XReparentWindow(display, frame, parent ? (Window)parent : DefaultRootWindow(display), attributes.x, attributes.y);
            if (parent)
                XMapWindow(display, frame);
        }
        XSync(display, False);
        XSetErrorHandler(handler);
    }
    r->parent = parent;
    return previous;
}

/* The window stops showing and is marked destroyed. */
int DestroyWindow(void *window)
{
    WindowRecord *r = window_record(window);
    if (x_display()) {
        XErrorHandler handler = XSetErrorHandler(ignore_x_error);
        Window frame = x_parent((Window)window);
        XUnmapWindow(display, frame ? frame : (Window)window);
        XSync(display, False);
        XSetErrorHandler(handler);
    }
    r->destroyed = 1;
    return 1;
}

/* The window's parent: while it exists on X, the parent of its frame; else the one last set. */
void *StandInWindowParent(void *window)
{
    void *parent = window_record(window)->parent;
    XWindowAttributes attributes;
    if (x_display()) {
        XErrorHandler handler = XSetErrorHandler(ignore_x_error);
        if (XGetWindowAttributes(display, (Window)window, &attributes)) {
            Window frame = x_parent((Window)window);
            parent = frame ? (void *)x_parent(frame) : NULL;
        }
        XSetErrorHandler(handler);
    }
    return parent;
}

int StandInWindowDestroyed(void *window) { return window_record(window)->destroyed; }
