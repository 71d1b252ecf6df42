// Stand-in for the game's server: a plain, in-memory socket.io 4 server for local runs and tests.
//
// It answers every request of the online client (shared/reference/protocol.md, Part 1) from the
// state it keeps in memory (Part 3). Every reply is emit("log", {log: CODE, ...}) with every value
// a string. Nothing is saved: a restart starts with no users and no matches.
//
// Start: `npm ci --prefix stubs/server && node stubs/server/server.js` (PORT, default 3000).
// DEBUG_SERVER=1 prints every request and reply.
'use strict';

const http = require('http');
const fs = require('fs');
const path = require('path');
const crypto = require('crypto');
const { Server } = require('socket.io');

// ------------------------------------------------------------------------------------------------
// Configuration: every setting, price and catalogue the server sends.
// ------------------------------------------------------------------------------------------------

const CONFIG = {
  // Sent on connection.
  VR: 5,                  // lowest client version allowed (the client is version 5)
  SV: 1,                  // 0 would mean "server in maintenance"
  NT3: 0, NT4: 0, NT5: 0, // native Adivery ads on the menus (1 = on)
  R1: 500, R2: 300, R3: 100, // daily rank prizes shown to players (1st, 2nd, 3rd)

  // Ad network switches: 3 = alternate networks (the client's own default); 0 = no ads.
  VAD: 3, NAD: 3, FAD: 3, SAD: 3,

  // Limits on pending friend / match requests for non-VIP players (the client enforces them).
  LMF: 10, LMM: 10,

  // Rewarded videos: gems (VD 1) and coins (VD 2) per video, and the wait before the next one.
  GMV: 5, COV: 50,
  GEM_VIDEO_COOLDOWN_S: 3600,
  COIN_VIDEO_COOLDOWN_S: 1800,

  // VIP daily payout, granted at the first login of each day while VIP lasts.
  GVP: 10, CVP: 100,

  // Buy list: id, count (coins, gems or VIP days), price in toman.
  BUY: [
    ['coin1', 1000, 5000], ['coin2', 2500, 10000], ['coin3', 6000, 20000],
    ['coin4', 15000, 45000], ['coin5', 40000, 100000],
    ['gem1', 10, 5000], ['gem2', 25, 10000], ['gem3', 60, 20000],
    ['gem4', 150, 45000], ['gem5', 400, 100000],
    ['vip1', 7, 15000], ['vip2', 30, 45000], ['vip3', 90, 120000], ['vip4', 365, 400000],
  ],

  // Economy of a match.
  ENTRY_FEE: 100,          // paid by each player when a match starts
  START_COINS: 500,        // coins of a new account (registered or guest)
  START_GEMS: 10,          // gems of a new account
  COIN_PER_RIGHT: 10,      // coins for a right answer ...
  SPEED_BONUS_S: 20,       // ... plus one coin per second left under this time
  WIN_PRIZE: 200,          // coins for the winner (both entry fees)
  WIN_CUPS: 30,            // cups for the winner
  LOSE_CUPS: 10,           // cups taken from the loser (never below 0)

  // Lucky wheel: prize of each sector (the amounts the client shows), and the wait between spins.
  WHEEL: [
    { coin: 50 }, { gem: 20 }, { coin: 150 }, { gem: 5 },
    { coin: 10 }, { gem: 30 }, { coin: 100 }, { gem: 10 },
  ],
  WHEEL_COOLDOWN_S: 3 * 3600,

  // Avatars: id, price in coins (0 = free), type (0 unisex, 1 men, 2 women).
  AVATARS: [
    ['1', 0, 0], ['2', 0, 1], ['3', 0, 2], ['4', 200, 1], ['5', 200, 2], ['6', 300, 0],
    ['7', 400, 1], ['8', 400, 2], ['9', 500, 0], ['10', 800, 1], ['11', 800, 2], ['12', 1500, 0],
  ],
  START_AVATAR: '1',

  // News: id, title, message, url ("none" hides the button), button text, date text, date ms.
  EVENTS: [
    [1, 'خوش آمدید', 'با دوستانت مسابقه بده و جام جمع کن.', 'none', 'none', '1403/01/01', 1711065600000],
    [2, 'گردونه شانس', 'هر سه ساعت یک بار گردونه را بچرخان و جایزه بگیر.', 'https://example.com/wheel', 'بیشتر', '1403/02/01', 1713657600000],
    [3, 'جایزه رتبه روزانه', 'نفرات اول تا سوم جدول روزانه سکه جایزه می گیرند.', 'https://example.com/news', 'بیشتر', '1403/03/01', 1716249600000],
  ],

  // Offers (coin, gem, VIP, custom): "none" = no offer.
  OFFCO: 'none', OFFG: 'none', OFFV: 'none', OFFCU: 'none',

  // AES key and IV of the client (keyString / ivString in src/MenuOnline.cs), used to encrypt
  // the guest password in OKRGUs the way the client's encrypt() does.
  AES_KEY: 'KEY_PLACEHOLDER_32_CHARACTERS_00',
  AES_IV: 'IV_PLACEHOLDER16',

  RANDOM_OPPONENT_NAME: 'حریف شانسی', // name shown while a random match has no opponent
  SEARCH_LIMIT: 30,
  RANK_LIMIT: 50,
  BANNED_USERS: (process.env.BANNED_USERS || '').split(',').filter(Boolean), // answered with logban
};

// SERVER_CONFIG, a JSON object, replaces entries of the table, e.g. an offer or a shorter wait:
// SERVER_CONFIG='{"OFFCO":"a>b>c>60","WHEEL_COOLDOWN_S":10}'.
Object.assign(CONFIG, JSON.parse(process.env.SERVER_CONFIG || '{}'));

// The server's own questions, served by GtQst. Each answer: [text, right?].
const OWN_QUESTIONS = {
  '901': { text: 'پایتخت ایران کدام شهر است؟', time: 20, level: 1, age: 0,
    answers: [['اصفهان', 0], ['تهران', 1], ['شیراز', 0], ['تبریز', 0]] },
  '902': { text: 'بلندترین قله ایران کدام است؟', time: 20, level: 1, age: 0,
    answers: [['سبلان', 0], ['دنا', 0], ['دماوند', 1], ['علم کوه', 0]] },
  '903': { text: 'بزرگترین سیاره منظومه شمسی کدام است؟', time: 20, level: 2, age: 0,
    answers: [['مشتری', 1], ['زحل', 0], ['زمین', 0], ['مریخ', 0]] },
  '904': { text: 'شاهنامه سروده کیست؟', time: 20, level: 1, age: 0,
    answers: [['حافظ', 0], ['سعدی', 0], ['مولوی', 0], ['فردوسی', 1]] },
  '905': { text: 'حاصل هفت ضرب در هشت چند است؟', time: 20, level: 1, age: 0,
    answers: [['۵۴', 0], ['۵۶', 1], ['۶۴', 0], ['۴۸', 0]] },
  '906': { text: 'بزرگترین دریاچه جهان کدام است؟', time: 20, level: 2, age: 0,
    answers: [['دریاچه ارومیه', 0], ['دریاچه بایکال', 0], ['دریای خزر', 1], ['دریاچه ویکتوریا', 0]] },
};

// Question ids of the client's bundled question file (answered by the client itself).
const FILE_QUESTION_IDS = readFileQuestionIds(path.join(__dirname, '../../src/Data/questions.xml'));

function readFileQuestionIds(file) {
  let xml;
  try {
    xml = fs.readFileSync(file, 'utf8');
  } catch (e) {
    return [];
  }
  const ids = new Set();
  for (const m of xml.matchAll(/<IDQ>\s*([^<]*?)\s*<\/IDQ>/g)) {
    if (m[1] && !OWN_QUESTIONS[m[1]]) ids.add(m[1]);
  }
  return [...ids];
}

// ------------------------------------------------------------------------------------------------
// State (in memory). Users are keyed by a fixed id so a rename touches only the name.
// ------------------------------------------------------------------------------------------------

const users = new Map();       // user id -> user
const idByName = new Map();    // username -> user id
const online = new Map();      // user id -> socket of its session
const friendships = new Map(); // pairKey(a, b) -> {a, b, time}
const friendReqs = new Map();  // dirKey(from, to) -> {from, to, time}
const blocks = new Map();      // dirKey(blocker, blocked) -> {from, to, time}
const matchReqs = new Map();   // dirKey(from, to) -> {from, to, time}
const matches = new Map();     // idm -> match
const randomQueue = [];        // idm of random matches waiting for a second player
const usedTokens = new Set();  // purchase tokens already redeemed
const SERVER_TAG = Date.now().toString(36); // keeps match ids unique across restarts
let nextUserId = 1;
let nextMatchNo = 1;
let nextGuestNo = 1;

// ------------------------------------------------------------------------------------------------
// Small helpers
// ------------------------------------------------------------------------------------------------

const now = () => Date.now();
const num = (x) => { const n = Number(typeof x === 'string' ? x.replace(',', '.') : x); return Number.isFinite(n) ? n : 0; };
const text = (x) => (x == null ? '' : String(x));
const pairKey = (a, b) => (a < b ? `${a}:${b}` : `${b}:${a}`);
const dirKey = (from, to) => `${from}>${to}`;
const secondsLeft = (atMs) => Math.max(0, Math.ceil((atMs - now()) / 1000));
const isVip = (u) => u.vip > now();
const vipFlag = (u) => (isVip(u) ? '1' : '0');

// An integer as decimal text: keeps an integer string as it came, converts a number or an
// exponent string ("1.700001E+12").
function intText(x) {
  if (typeof x === 'string' && /^-?\d+$/.test(x.trim())) return x.trim();
  const n = num(x);
  return BigInt(Math.trunc(n)).toString();
}

function shuffle(list) {
  const a = list.slice();
  for (let i = a.length - 1; i > 0; i--) {
    const j = crypto.randomInt(i + 1);
    [a[i], a[j]] = [a[j], a[i]];
  }
  return a;
}

function dayKey(ms) {
  const d = new Date(ms);
  return `${d.getFullYear()}-${d.getMonth() + 1}-${d.getDate()}`;
}

function secondsToMidnight() {
  const midnight = new Date();
  midnight.setHours(24, 0, 0, 0);
  return Math.ceil((midnight.getTime() - now()) / 1000);
}

// Usernames end up inside lists built with these separators, so they may not contain them.
function validName(s) {
  return typeof s === 'string' && s.trim().length > 0 && s.length <= 40 && !/[:@<>^#[\]"\\$\s]/.test(s);
}

// An email may be "" and has at most one "@"; it is sent only in its own field.
function validEmail(s) {
  return typeof s === 'string' && !/[:@<>^#[\]"\\$\s]/.test(s.replace('@', ''));
}

// Encrypts like the client's encrypt(): AES-256-CBC, PKCS7, UTF-8 text, base64.
function encryptForClient(plain) {
  const cipher = crypto.createCipheriv('aes-256-cbc',
    Buffer.from(CONFIG.AES_KEY, 'ascii'), Buffer.from(CONFIG.AES_IV, 'ascii'));
  return Buffer.concat([cipher.update(plain, 'utf8'), cipher.final()]).toString('base64');
}

const buyList = () => CONFIG.BUY.map(([id, count, price]) => `${id}>${count}>${price}`).join('<');

function configFields() {
  return {
    LMF: CONFIG.LMF, LMM: CONFIG.LMM,
    VAD: CONFIG.VAD, NAD: CONFIG.NAD, FAD: CONFIG.FAD, SAD: CONFIG.SAD,
    GMV: CONFIG.GMV, COV: CONFIG.COV, GVP: CONFIG.GVP, CVP: CONFIG.CVP,
    BU: buyList(),
    OFFCO: CONFIG.OFFCO, OFFG: CONFIG.OFFG, OFFV: CONFIG.OFFV, OFFCU: CONFIG.OFFCU,
  };
}

// ------------------------------------------------------------------------------------------------
// Sending
// ------------------------------------------------------------------------------------------------

// Every reply is one "log" event whose values are all strings.
function send(socket, code, fields = {}) {
  const payload = { log: code };
  for (const [k, v] of Object.entries(fields)) payload[k] = text(v);
  if (process.env.DEBUG_SERVER) console.log('->', socket.data.uid || '-', JSON.stringify(payload));
  socket.emit('log', payload);
}

// A push to another user, only when that user is online.
function push(uid, code, fields) {
  const s = online.get(uid);
  if (s && s.connected) send(s, code, fields);
}

// ------------------------------------------------------------------------------------------------
// Users
// ------------------------------------------------------------------------------------------------

function createUser(name, password, email, type, os, ct) {
  const u = {
    id: nextUserId++, name, password, email, type,
    coin: CONFIG.START_COINS, gem: CONFIG.START_GEMS, life: 0,
    cup: 0, gw: 0, gl: 0, tq: 0, fq: 0,
    avatar: CONFIG.START_AVATAR, owned: [CONFIG.START_AVATAR],
    os: os || '31', ct: ct || '0',
    vip: 0, vipPaidDay: '',
    nextWheelAt: 0, nextGemVideoAt: 0, nextCoinVideoAt: 0,
    lastEventSeen: 0, ratedVersion: 0,
    dailyCups: {},  // dayKey -> cups won that day
    backup: null,   // last UpDTOf blob
    offline: null,  // CO/GM/LF of the offline game at registration
  };
  users.set(u.id, u);
  idByName.set(name, u.id);
  return u;
}

const userByName = (name) => users.get(idByName.get(text(name)));
const meOf = (socket) => users.get(socket.data.uid);
const emailTaken = (email, exceptId) =>
  email !== '' && [...users.values()].some((u) => u.email === email && u.id !== exceptId);

function bind(socket, u) {
  if (socket.data.uid && online.get(socket.data.uid) === socket) online.delete(socket.data.uid);
  socket.data.uid = u.id;
  online.set(u.id, socket);
}

// Another live socket holds this account.
function heldElsewhere(socket, u) {
  const s = online.get(u.id);
  return !!(s && s !== socket && s.connected);
}

function isBanned(u) {
  return CONFIG.BANNED_USERS.includes(u.name);
}

// The 9 fields of a player row in single-object replies (VIP as a flag).
function rowFields(u, dt) {
  return { US: u.name, AV: u.avatar, OS: u.os, CT: u.ct, GW: u.gw, GL: u.gl, CU: u.cup, DT: dt, VIP: vipFlag(u) };
}

// A list row of the login payload, VIP as its expiry in ms: 8 parts (FR) or 9 with the date.
function listRow(u, dt) {
  const parts = [u.name, u.avatar, u.os, u.ct, u.gw, u.gl, u.cup];
  if (dt !== undefined) parts.push(dt);
  parts.push(u.vip);
  return parts.join(':');
}

const joinOrNone = (rows, sep) => (rows.length ? rows.join(sep) : 'none');

// ------------------------------------------------------------------------------------------------
// Matches
// ------------------------------------------------------------------------------------------------

// Five distinct ids from the server's own questions and the client's file, some of each.
function pickQuestionIds() {
  const own = shuffle(Object.keys(OWN_QUESTIONS));
  const file = shuffle(FILE_QUESTION_IDS);
  const ownCount = file.length >= 3 ? 2 : 5 - file.length;
  return shuffle([...own.slice(0, ownCount), ...file.slice(0, 5 - ownCount)]);
}

function newPlayer() {
  return { answers: null, started: false, submitted: false, submittedAt: 0,
    coinCalc: 0, cupCalc: 0, lastRead: 0, reported: false };
}

function createMatch(type, p1, p2) {
  const m = {
    idm: `${SERVER_TAG}-${nextMatchNo++}`, type, p1, p2, start: now(), qids: pickQuestionIds(),
    players: { [p1]: newPlayer() }, done: false, winner: null, messages: [], lastTs: 0,
  };
  if (p2) m.players[p2] = newPlayer();
  matches.set(m.idm, m);
  return m;
}

const opponentId = (m, uid) => (m.p1 === uid ? m.p2 : m.p1);
const isPlayer = (m, uid) => !!m && (m.p1 === uid || m.p2 === uid);

function unfinishedMatchBetween(a, b) {
  for (const m of matches.values()) {
    if (!m.done && ((m.p1 === a && m.p2 === b) || (m.p1 === b && m.p2 === a))) return m;
  }
  return null;
}

const ZERO_ANSWERS = [0, 1, 2, 3, 4].map(() => ({ answer: 0, time: 0, coin: 0 }));

// "answer^time^coin" for each question, with "^idQ" when withIds.
function answersText(answers, qids, withIds) {
  return answers.map((a, i) => {
    const parts = [a.answer, a.time, a.coin];
    if (withIds) parts.push(qids[i]);
    return parts.join('^');
  }).join(':');
}

// My block: coinCalc:cupCalc:A1..A5.
function p1Block(m, uid) {
  const p = m.players[uid];
  return `${p.coinCalc}:${p.cupCalc}:${answersText(p.answers || ZERO_ANSWERS, m.qids, false)}`;
}

// The opponent's block: coinCalc:cupCalc:A1..A5:name:avatar:vipFlag. Its answers stay hidden
// until the match is finished.
function p2Block(m, uid) {
  const oid = opponentId(m, uid);
  if (!oid) return 'none';
  const o = users.get(oid);
  const p = m.players[oid];
  const shown = m.done ? p : { coinCalc: 0, cupCalc: 0, answers: ZERO_ANSWERS };
  return `${shown.coinCalc}:${shown.cupCalc}:${answersText(shown.answers || ZERO_ANSWERS, m.qids, false)}` +
    `:${o.name}:${o.avatar}:${vipFlag(o)}`;
}

const winnerName = (m) => (m.winner ? users.get(m.winner).name : '');

// RES: winner@dtstartP1@type@P1block@P2block, from uid's view.
function resultText(m, uid) {
  return [winnerName(m), m.start, m.type, p1Block(m, uid), p2Block(m, uid)].join('@');
}

const lastMessageTs = (m) => (m.messages.length ? m.messages[m.messages.length - 1].ts : 0);

function unreadCount(m, uid) {
  const p = m.players[uid];
  return m.messages.filter((msg) => msg.user !== uid && msg.ts > p.lastRead).length;
}

// The fields of a new-match reply (OKRnMtc / OKRqMtc) as seen by uid.
function newMatchFields(m, uid) {
  const oid = opponentId(m, uid);
  const o = oid ? users.get(oid) : null;
  const f = {
    TY: m.type, IDM: m.idm, DT: m.start,
    US: o ? o.name : CONFIG.RANDOM_OPPONENT_NAME, AV: o ? o.avatar : '0',
    OS: o ? o.os : '31', CT: o ? o.ct : '0', VIP: o ? vipFlag(o) : '0',
  };
  m.qids.forEach((q, i) => { f[`Q${i + 1}`] = q; });
  return f;
}

// MTED entry: idm@done@winner@dtstart@type@dtlastMessage@unread@P1@P2.
function mtedEntry(m, uid) {
  return [m.idm, m.done ? 1 : 3, winnerName(m), m.start, m.type, lastMessageTs(m), unreadCount(m, uid),
    p1Block(m, uid), p2Block(m, uid)].join('@');
}

// MTCN entry: idm@nameP2@avatarP2@vipFlag@0@dtlastMessage@unread@type@P1(with ids)@0@dtstart.
// A time on question 2 tells the client "played, waiting" (done 3).
function mtcnEntry(m, uid) {
  const p = m.players[uid];
  const oid = opponentId(m, uid);
  const o = oid ? users.get(oid) : null;
  let answers = ZERO_ANSWERS;
  if (p.submitted) {
    answers = p.answers.map((a, i) => (i === 1 && !(a.time > 0) ? { ...a, time: 1 } : a));
  } else if (p.started) {
    answers = ZERO_ANSWERS.map((a, i) => (i === 1 ? { ...a, time: 1 } : a));
  }
  const block = `${p.coinCalc}:${p.cupCalc}:${answersText(answers, m.qids, true)}`;
  return [m.idm, o ? o.name : CONFIG.RANDOM_OPPONENT_NAME, o ? o.avatar : '0', o ? vipFlag(o) : '0', '0',
    lastMessageTs(m), unreadCount(m, uid), m.type, block, '0', m.start].join('@');
}

// "1:7.25" -> {answer, time, coin}
function parseAnswer(raw) {
  const [a, t] = text(raw).split(':');
  const answer = Math.trunc(num(a));
  const time = Math.max(0, num(t));
  const coin = answer === 1 ? CONFIG.COIN_PER_RIGHT + Math.max(0, Math.round(CONFIG.SPEED_BONUS_S - time)) : 0;
  return { answer, time, coin };
}

const rightCount = (p) => p.answers.filter((a) => a.answer === 1).length;
const totalTime = (p) => p.answers.reduce((s, a) => s + a.time, 0);

// Both have played: more right answers wins, then less total time, then the first to submit.
function finishMatch(m) {
  const a = m.players[m.p1];
  const b = m.players[m.p2];
  let winnerId;
  if (rightCount(a) !== rightCount(b)) winnerId = rightCount(a) > rightCount(b) ? m.p1 : m.p2;
  else if (totalTime(a) !== totalTime(b)) winnerId = totalTime(a) < totalTime(b) ? m.p1 : m.p2;
  else winnerId = a.submittedAt <= b.submittedAt ? m.p1 : m.p2;
  const loserId = opponentId(m, winnerId);
  const w = users.get(winnerId);
  const l = users.get(loserId);

  w.coin += CONFIG.WIN_PRIZE;
  w.cup += CONFIG.WIN_CUPS;
  w.gw += 1;
  const today = dayKey(now());
  w.dailyCups[today] = (w.dailyCups[today] || 0) + CONFIG.WIN_CUPS;
  m.players[winnerId].coinCalc += CONFIG.WIN_PRIZE;
  m.players[winnerId].cupCalc = CONFIG.WIN_CUPS;

  const lost = Math.min(CONFIG.LOSE_CUPS, l.cup);
  l.cup -= lost;
  l.gl += 1;
  m.players[loserId].cupCalc = -lost;

  m.done = true;
  m.winner = winnerId;
}

// ------------------------------------------------------------------------------------------------
// The login payload (oklog)
// ------------------------------------------------------------------------------------------------

function loginPayload(u) {
  const t = now();
  // VIP daily payout, once a day while VIP lasts.
  let cvip = 0;
  let gvip = 0;
  if (isVip(u) && u.vipPaidDay !== dayKey(t)) {
    cvip = CONFIG.CVP;
    gvip = CONFIG.GVP;
    u.coin += cvip;
    u.gem += gvip;
    u.vipPaidDay = dayKey(t);
  }

  const mted = [];
  const mtcn = [];
  for (const m of matches.values()) {
    if (!isPlayer(m, u.id)) continue;
    const p = m.players[u.id];
    if (m.done || (p.submitted && opponentId(m, u.id))) mted.push(mtedEntry(m, u.id));
    else mtcn.push(mtcnEntry(m, u.id));
  }

  const fr = [];
  for (const f of friendships.values()) {
    if (f.a === u.id || f.b === u.id) fr.push(listRow(users.get(f.a === u.id ? f.b : f.a)));
  }
  const incoming = (map) => [...map.values()].filter((r) => r.to === u.id).map((r) => listRow(users.get(r.from), r.time));
  const outgoing = (map) => [...map.values()].filter((r) => r.from === u.id).map((r) => listRow(users.get(r.to), r.time));

  return {
    TYU: u.type, EML: u.email, GM: u.gem, CO: u.coin, VIP: u.vip, GW: u.gw, GL: u.gl, CP: u.cup,
    AAV: u.owned.join(':'),
    GVP: CONFIG.GVP, CVP: CONFIG.CVP, GMV: CONFIG.GMV, COV: CONFIG.COV,
    GMVW: secondsLeft(u.nextGemVideoAt), COVW: secondsLeft(u.nextCoinVideoAt),
    VAD: CONFIG.VAD, NAD: CONFIG.NAD, FAD: CONFIG.FAD, SAD: CONFIG.SAD,
    TQ: u.tq, FQ: u.fq, LMF: CONFIG.LMF, LMM: CONFIG.LMM, RTE: u.ratedVersion,
    EV: u.lastEventSeen, EVN: CONFIG.EVENTS.filter((e) => e[0] > u.lastEventSeen).length,
    BU: buyList(), CVIP: cvip, GVIP: gvip,
    AV: u.avatar, OS: u.os, CT: u.ct, AWS: secondsLeft(u.nextWheelAt),
    OFFCO: CONFIG.OFFCO, OFFG: CONFIG.OFFG, OFFV: CONFIG.OFFV, OFFCU: CONFIG.OFFCU,
    MTED: joinOrNone(mted, '['), MTCN: joinOrNone(mtcn, '['),
    FR: joinOrNone(fr, '@'),
    INR: joinOrNone(incoming(friendReqs), '@'), MYR: joinOrNone(outgoing(friendReqs), '@'),
    BLK: joinOrNone(outgoing(blocks), '@'),
    MTR: joinOrNone(incoming(matchReqs), '@'), MMTR: joinOrNone(outgoing(matchReqs), '@'),
  };
}

// ------------------------------------------------------------------------------------------------
// Handlers: account
// ------------------------------------------------------------------------------------------------

function onLogin(socket, d) {
  const u = userByName(d.US);
  if (!u || u.password !== text(d.PW)) return send(socket, 'nfusr');
  if (isBanned(u)) return send(socket, 'logban');
  if (heldElsewhere(socket, u)) return send(socket, 'logbfr');
  bind(socket, u);
  send(socket, 'oklog', loginPayload(u));
}

function onRegister(socket, d) {
  const name = text(d.US);
  const email = text(d.EM);
  if (!validName(name) || text(d.PW) === '' || !validEmail(email)) return send(socket, 'erReg');
  if (idByName.has(name)) return send(socket, 'repU');
  if (emailTaken(email)) return send(socket, 'repE');
  const u = createUser(name, text(d.PW), email, 1, text(d.OS), text(d.CT));
  u.offline = { CO: num(d.CO), GM: num(d.GM), LF: num(d.LF) };
  u.life = num(d.LF);
  bind(socket, u);
  send(socket, 'OKRG', { ...configFields(), GM: u.gem, CO: u.coin });
}

function onRegisterGuest(socket, d) {
  let name;
  do { name = `guest${nextGuestNo++}`; } while (idByName.has(name));
  const password = crypto.randomBytes(6).toString('hex');
  const u = createUser(name, password, '', 2, '31', '0');
  u.offline = { CO: num(d.CO), GM: num(d.GM), LF: num(d.LF) };
  u.life = num(d.LF);
  bind(socket, u);
  send(socket, 'OKRGUs', { US: name, PW: encryptForClient(password), ...configFields(), GM: u.gem, CO: u.coin });
}

// Everyone who may hold my name in a list: friends, requests, blocks, match opponents.
function relatedUserIds(uid) {
  const ids = new Set();
  for (const f of friendships.values()) if (f.a === uid || f.b === uid) ids.add(f.a === uid ? f.b : f.a);
  for (const map of [friendReqs, blocks, matchReqs]) {
    for (const r of map.values()) {
      if (r.from === uid) ids.add(r.to);
      if (r.to === uid) ids.add(r.from);
    }
  }
  for (const m of matches.values()) if (isPlayer(m, uid) && opponentId(m, uid)) ids.add(opponentId(m, uid));
  ids.delete(uid);
  return ids;
}

// A guest becomes a registered user, possibly under a new name.
function onRegisterGuestComplete(socket, d) {
  const u = meOf(socket);
  const name = text(d.US);
  const email = text(d.EM);
  if (!u || u.type !== 2 || !validName(name) || text(d.PW) === '' || !validEmail(email)) return send(socket, 'erReg');
  if (name !== u.name && idByName.has(name)) return send(socket, 'repU');
  if (emailTaken(email, u.id)) return send(socket, 'repE');
  const oldName = u.name;
  if (name !== oldName) {
    idByName.delete(oldName);
    idByName.set(name, u.id);
    u.name = name;
    for (const uid of relatedUserIds(u.id)) push(uid, 'GUUS', { USG: oldName, USN: name });
  }
  u.password = text(d.PW);
  u.email = email;
  u.os = text(d.OS) || u.os;
  u.ct = text(d.CT) || u.ct;
  u.type = 1;
  send(socket, 'OKRG2');
}

// A reconnect: the same check as a login, answered with a code only. It takes the session over
// from a stale socket of the same account.
function onRelogin(socket, d) {
  const u = userByName(d.US);
  if (!u || u.password !== text(d.PW) || isBanned(u)) return send(socket, 'NTRELG');
  bind(socket, u);
  send(socket, 'OKRELG');
}

function onChangePassword(socket, d) {
  const u = meOf(socket);
  if (!u || u.password !== text(d.OPW) || text(d.PW) === '') return send(socket, 'erChP');
  u.password = text(d.PW);
  send(socket, 'okChP');
}

// Password recovery: no mail is sent; the answer tells whether the email is known.
function onRecoveryEmail(socket, d) {
  const email = text(d.EM);
  const found = email !== '' && [...users.values()].some((u) => u.email === email);
  send(socket, found ? 'okeml' : 'nfeml');
}

function onUpdateStateCity(socket, d) {
  const u = meOf(socket);
  if (!u) return;
  const email = text(d.EM);
  const emailChanged = email !== '' && email !== u.email;
  if (emailChanged && (emailTaken(email, u.id) || !validEmail(email))) return send(socket, 'ntUOSEM');
  u.os = text(d.OS) || u.os;
  u.ct = text(d.CT) || u.ct;
  if (!emailChanged) return send(socket, 'okUOS');
  u.email = email;
  send(socket, 'okUOSE', { EM: email });
}

function onRated(socket, d) {
  const u = meOf(socket);
  if (u) u.ratedVersion = Math.trunc(num(d.VR));
}

// ------------------------------------------------------------------------------------------------
// Handlers: friends
// ------------------------------------------------------------------------------------------------

// The logged-in user and the user named in US (not me), or {} after answering "not found".
// Nothing is answered before login.
function meAndOther(socket, d) {
  const me = meOf(socket);
  if (!me) return {};
  const other = userByName(d.US);
  if (!other || other.id === me.id) {
    send(socket, 'NFPrf');
    return {};
  }
  return { me, other };
}

function makeFriendRequestHandler(okCode) {
  return (socket, d) => {
    const { me, other: t } = meAndOther(socket, d);
    if (!me) return;
    if (blocks.has(dirKey(t.id, me.id))) return send(socket, 'FreReqBlc', { US: t.name });
    if (friendships.has(pairKey(me.id, t.id)) || friendReqs.has(dirKey(me.id, t.id)) ||
        friendReqs.has(dirKey(t.id, me.id))) return send(socket, 'repFrRe');
    const time = now();
    friendReqs.set(dirKey(me.id, t.id), { from: me.id, to: t.id, time });
    send(socket, okCode, rowFields(t, time));
    push(t.id, 'FrRqInc', rowFields(me, time));
  };
}

function addBlock(me, other) {
  blocks.set(dirKey(me.id, other.id), { from: me.id, to: other.id, time: now() });
  friendships.delete(pairKey(me.id, other.id));
  friendReqs.delete(dirKey(me.id, other.id));
  friendReqs.delete(dirKey(other.id, me.id));
}

// The answer to an incoming friend request: ST 1 accept, 2 reject, 3 block.
function onFriendRequestAnswer(socket, d) {
  const { me, other: from } = meAndOther(socket, d);
  if (!me) return;
  const st = Math.trunc(num(d.ST));
  const pending = friendReqs.has(dirKey(from.id, me.id));
  if (st === 3) {
    addBlock(me, from);
    send(socket, 'OKBlkFr', { US: from.name });
    push(from.id, 'denFrRq', { US: me.name });
    return;
  }
  friendReqs.delete(dirKey(from.id, me.id));
  if (st === 1 && pending) {
    friendReqs.delete(dirKey(me.id, from.id));
    friendships.set(pairKey(me.id, from.id), { a: me.id, b: from.id, time: now() });
    send(socket, 'OKInFr', { US: from.name });
    const row = rowFields(me);
    delete row.DT;
    push(from.id, 'RpPkFr', row);
    return;
  }
  // Rejected, or the request is gone: the card is removed.
  send(socket, 'OKNtFr', { US: from.name });
  if (pending) push(from.id, 'denFrRq', { US: me.name });
}

function onCancelFriendRequest(socket, d) {
  const { me, other: t } = meAndOther(socket, d);
  if (!me) return;
  friendReqs.delete(dirKey(me.id, t.id));
  send(socket, 'OKReRq', { US: t.name });
  push(t.id, 'ReRqINC', { US: me.name });
}

function onRemoveFriend(socket, d) {
  const { me, other: t } = meAndOther(socket, d);
  if (!me) return;
  friendships.delete(pairKey(me.id, t.id));
  send(socket, 'dlFrOk', { US: t.name });
  push(t.id, 'dlFrIn', { US: me.name });
}

function onBlock(socket, d) {
  const { me, other: t } = meAndOther(socket, d);
  if (!me) return;
  addBlock(me, t);
  send(socket, 'blFrOk', { US: t.name });
  push(t.id, 'blFrIn', { US: me.name });
}

function onUnblock(socket, d) {
  const { me, other: t } = meAndOther(socket, d);
  if (!me) return;
  blocks.delete(dirKey(me.id, t.id));
  send(socket, 'unblkOk', { US: t.name });
}

function onSearchUsers(socket, d) {
  const me = meOf(socket);
  if (!me) return;
  const q = text(d.US).toLowerCase();
  const rows = [...users.values()]
    .filter((u) => u.id !== me.id && q !== '' && u.name.toLowerCase().includes(q) && !isBanned(u) &&
      !blocks.has(dirKey(u.id, me.id)))
    .slice(0, CONFIG.SEARCH_LIMIT)
    .map((u) => [u.name, u.avatar, u.os, u.ct, u.gw, u.gl, u.cup, vipFlag(u)].join('>'));
  send(socket, 'SrFr', { FI: joinOrNone(rows, '#') });
}

function onProfile(socket, d) {
  const u = userByName(d.US);
  if (!u) return send(socket, 'NFPrf');
  send(socket, 'OKPrf', { US: u.name, AV: u.avatar, VIP: vipFlag(u), CU: u.cup, GW: u.gw, GL: u.gl, OS: u.os, CT: u.ct });
}

// ------------------------------------------------------------------------------------------------
// Handlers: matches
// ------------------------------------------------------------------------------------------------

function onRandomMatch(socket) {
  const me = meOf(socket);
  if (!me) return send(socket, 'ErRnMtc');
  if (me.coin < CONFIG.ENTRY_FEE) return send(socket, 'NCRnMtc', { CO: me.coin });
  me.coin -= CONFIG.ENTRY_FEE;
  const i = randomQueue.findIndex((idm) => {
    const m = matches.get(idm);
    return m.p1 !== me.id && !blocks.has(dirKey(m.p1, me.id)) && !blocks.has(dirKey(me.id, m.p1));
  });
  let m;
  if (i >= 0) {
    m = matches.get(randomQueue.splice(i, 1)[0]);
    m.p2 = me.id;
    m.players[me.id] = newPlayer();
    push(m.p1, 'UpMtch', { IDM: m.idm, US: me.name, AV: me.avatar, VIP: vipFlag(me) });
  } else {
    m = createMatch(1, me.id, null);
    randomQueue.push(m.idm);
  }
  send(socket, 'OKRnMtc', { CO: me.coin, ...newMatchFields(m, me.id) });
}

function onGetQuestion(socket, d) {
  const idq = text(d.IDQ);
  const q = OWN_QUESTIONS[idq];
  if (!q) return; // not a server question: nothing to send (the client retries)
  send(socket, 'OKRdQs', {
    IDM: text(d.IDM), NQ: intText(d.NQ), IDQ: idq, QS: q.text, FL: '', TM: q.time, LV: q.level, TY: 5,
    AG: q.age, ITM: q.answers.map(([answer, right]) => `${right ? 1 : 0}>txt>${answer}`).join('<'),
  });
}

// The common answers to a play request for a match that is unknown or already finished.
// Returns true when it answered.
function answeredMatchState(socket, me, m, idm) {
  if (!isPlayer(m, me.id)) {
    send(socket, 'UpRNF', { IDM: idm, GM: me.gem, CO: me.coin, CP: me.cup });
    return true;
  }
  if (m.done) {
    send(socket, 'UpRBD', { GM: me.gem, CO: me.coin, CP: me.cup, IDM: m.idm, RES: resultText(m, me.id) });
    return true;
  }
  if (m.players[me.id].submitted) {
    send(socket, 'UpROK', { GM: me.gem, CO: me.coin, CP: me.cup, IDM: m.idm });
    return true;
  }
  return false;
}

// The player starts playing a match.
function onStartGame(socket, d) {
  const me = meOf(socket);
  if (!me) return;
  const m = matches.get(text(d.IDM));
  if (answeredMatchState(socket, me, m, text(d.IDM))) return;
  m.players[me.id].started = true;
  send(socket, 'UPTMG', { IDM: m.idm });
}

// The player's answers. Used before login too, with US/PW, so a resent result still counts.
function onSaveMatch(socket, d) {
  let me = meOf(socket);
  if (!me) {
    const u = userByName(d.US);
    if (!u || u.password !== text(d.PW)) return;
    me = u;
  }
  const m = matches.get(text(d.IDM));
  if (answeredMatchState(socket, me, m, text(d.IDM))) return;
  const p = m.players[me.id];
  p.answers = [d.Q1, d.Q2, d.Q3, d.Q4, d.Q5].map(parseAnswer);
  p.started = true;
  p.submitted = true;
  p.submittedAt = now();
  p.coinCalc = p.answers.reduce((s, a) => s + a.coin, 0);
  me.coin += p.coinCalc;
  me.tq += rightCount(p);
  me.fq += 5 - rightCount(p);

  const oid = opponentId(m, me.id);
  if (!oid || !m.players[oid].submitted) {
    return send(socket, 'UpROK', { GM: me.gem, CO: me.coin, CP: me.cup, IDM: m.idm });
  }
  finishMatch(m);
  send(socket, 'UpREN', { GM: me.gem, CO: me.coin, CP: me.cup, GW: me.gw, GL: me.gl, IDM: m.idm, RES: resultText(m, me.id) });
  const o = users.get(oid);
  push(oid, 'UpRP2', { CO: o.coin, CP: o.cup, GW: o.gw, GL: o.gl, IDM: m.idm, RES: resultText(m, oid) });
}

function makeMatchRequestHandler(okCode) {
  return (socket, d) => {
    const { me, other: t } = meAndOther(socket, d);
    if (!me) return;
    if (blocks.has(dirKey(t.id, me.id))) return send(socket, 'FreReqBlc', { US: t.name });
    if (unfinishedMatchBetween(me.id, t.id)) return send(socket, 'BefMtRq', { US: t.name });
    if (matchReqs.has(dirKey(me.id, t.id)) || matchReqs.has(dirKey(t.id, me.id))) return send(socket, 'RepMtRq');
    if (me.coin < CONFIG.ENTRY_FEE) return send(socket, 'NcoRqMt');
    const time = now();
    matchReqs.set(dirKey(me.id, t.id), { from: me.id, to: t.id, time });
    send(socket, okCode, rowFields(t, time));
    push(t.id, 'MtRqInc', rowFields(me, time));
  };
}

// The answer to a match request: ST 1 accept, 2 refuse (both for a request to me), 3 cancel mine.
function onMatchRequestAnswer(socket, d) {
  const me = meOf(socket);
  if (!me) return;
  const other = userByName(d.US);
  if (!other) return send(socket, 'DELRqMt', { US: text(d.US) });
  const st = Math.trunc(num(d.ST));
  const incomingKey = dirKey(other.id, me.id);

  if (st === 3) {
    matchReqs.delete(dirKey(me.id, other.id));
    send(socket, 'DlMRqMt', { US: other.name });
    push(other.id, 'DlRqMt', { US: me.name });
    return;
  }
  if (!matchReqs.has(incomingKey)) return send(socket, 'DELRqMt', { US: other.name });
  if (st !== 1) {
    matchReqs.delete(incomingKey);
    send(socket, 'DELRqMt', { US: other.name });
    push(other.id, 'DenRqMt', { US: me.name });
    return;
  }
  if (unfinishedMatchBetween(me.id, other.id)) {
    matchReqs.delete(incomingKey);
    send(socket, 'MbfRqMt', { US: other.name });
    push(other.id, 'DenRqMt', { US: me.name });
    return;
  }
  if (me.coin < CONFIG.ENTRY_FEE) return send(socket, 'NcoRqMt');
  if (other.coin < CONFIG.ENTRY_FEE) {
    matchReqs.delete(incomingKey);
    send(socket, 'Nco2RqMt', { US: other.name });
    push(other.id, 'DenRqMt', { US: me.name });
    return;
  }
  matchReqs.delete(incomingKey);
  matchReqs.delete(dirKey(me.id, other.id));
  me.coin -= CONFIG.ENTRY_FEE;
  other.coin -= CONFIG.ENTRY_FEE;
  const m = createMatch(2, other.id, me.id);
  send(socket, 'OKRnMtc', { CO: me.coin, ...newMatchFields(m, me.id) });
  push(other.id, 'OKRqMtc', { CO: other.coin, ...newMatchFields(m, other.id) });
}

// ------------------------------------------------------------------------------------------------
// Handlers: chat
// ------------------------------------------------------------------------------------------------

// The match of a chat request, or null after answering NChMs.
function chatMatch(socket, me, d) {
  const m = matches.get(text(d.IDM));
  if (!me || !isPlayer(m, me.id) || !opponentId(m, me.id)) {
    send(socket, 'NChMs');
    return null;
  }
  return m;
}

function onGetChat(socket, d) {
  const me = meOf(socket);
  const m = chatMatch(socket, me, d);
  if (!m) return;
  const rows = m.messages.map((msg) => `${users.get(msg.user).name}>${msg.text}>${msg.ts}`);
  send(socket, 'OKChMs', { IDM: m.idm, MS: joinOrNone(rows, '<') });
}

function onSendChat(socket, d) {
  const me = meOf(socket);
  const m = chatMatch(socket, me, d);
  if (!m) return;
  const oid = opponentId(m, me.id);
  if (blocks.has(dirKey(oid, me.id))) return send(socket, 'NChMs');
  const msgText = text(d.MS).replace(/[<>"\\]/g, '');
  const ts = Math.max(now(), m.lastTs + 1); // unique per match: the client keys messages by time
  m.lastTs = ts;
  m.messages.push({ user: me.id, text: msgText, ts });
  send(socket, 'OkInMs', { IDM: m.idm, NUM: intText(d.NUM), DT: ts });
  push(oid, 'InInMs', { IDM: m.idm, MS: msgText, DT: ts });
}

function onLastReadMessage(socket, d) {
  const me = meOf(socket);
  const m = matches.get(text(d.IDM));
  if (!me || !isPlayer(m, me.id)) return;
  const p = m.players[me.id];
  p.lastRead = Math.max(p.lastRead, num(d.LSM));
}

function onReportChat(socket, d) {
  const me = meOf(socket);
  const m = matches.get(text(d.IDM));
  if (!me || !isPlayer(m, me.id)) return send(socket, 'ErRpCht');
  if (m.messages.length === 0) return send(socket, 'RpNtCht');
  const p = m.players[me.id];
  if (p.reported) return send(socket, 'RpBfCht');
  p.reported = true;
  send(socket, 'OkRpCht');
}

// ------------------------------------------------------------------------------------------------
// Handlers: economy, awards, ranks, news, backup
// ------------------------------------------------------------------------------------------------

function onReadAvatars(socket) {
  send(socket, 'OKRdA', { INF: CONFIG.AVATARS.map((a) => a.join('>')).join('<') });
}

function onBuyAvatar(socket, d) {
  const me = meOf(socket);
  const av = CONFIG.AVATARS.find((a) => a[0] === text(d.IDA));
  if (!me || !av || me.owned.includes(av[0])) return send(socket, 'ErBuA');
  if (me.coin < av[1]) return send(socket, 'NCBuA', { CO: me.coin });
  me.coin -= av[1];
  me.owned.push(av[0]);
  send(socket, 'OKBuA', { IDA: av[0], CO: me.coin });
}

function onSetAvatar(socket, d) {
  const me = meOf(socket);
  const av = CONFIG.AVATARS.find((a) => a[0] === text(d.IDA));
  if (!me || !av || !(me.owned.includes(av[0]) || av[1] === 0)) return send(socket, 'ErStA');
  if (!me.owned.includes(av[0])) me.owned.push(av[0]);
  me.avatar = av[0];
  send(socket, 'OKStA', { IDA: av[0] });
}

// A store purchase (the token is remembered so it counts once).
function onBuy(socket, d) {
  const me = meOf(socket);
  const item = CONFIG.BUY.find((b) => b[0] === text(d.ID));
  const token = text(d.TO);
  if (!me || !item || token === '') return send(socket, 'ErBuy');
  if (!usedTokens.has(token)) {
    usedTokens.add(token);
    const [id, count] = item;
    if (id.startsWith('coin')) me.coin += count;
    else if (id.startsWith('gem')) me.gem += count;
    else me.vip = Math.max(now(), me.vip) + count * 86400000;
    return send(socket, 'OkBuy', { GM: me.gem, CO: me.coin, VIP: me.vip, HV: vipFlag(me) });
  }
  send(socket, 'BuBf', { GM: me.gem, CO: me.coin, VIP: me.vip, HV: vipFlag(me) });
}

// A rewarded video: VD 1 gives gems, VD 2 coins, each with its own wait.
function onVideoReward(socket, d) {
  const me = meOf(socket);
  const vd = Math.trunc(num(d.VD));
  if (!me || (vd !== 1 && vd !== 2)) return send(socket, 'ERVD');
  if (vd === 1) {
    if (now() < me.nextGemVideoAt) return send(socket, 'ERVD');
    me.gem += CONFIG.GMV;
    me.nextGemVideoAt = now() + CONFIG.GEM_VIDEO_COOLDOWN_S * 1000;
  } else {
    if (now() < me.nextCoinVideoAt) return send(socket, 'ERVD');
    me.coin += CONFIG.COV;
    me.nextCoinVideoAt = now() + CONFIG.COIN_VIDEO_COOLDOWN_S * 1000;
  }
  send(socket, 'OKVD', { GM: me.gem, CO: me.coin, VD: vd,
    GMVW: secondsLeft(me.nextGemVideoAt), COVW: secondsLeft(me.nextCoinVideoAt) });
}

// The lucky wheel stopped on sector IDA.
function onWheelAward(socket, d) {
  const me = meOf(socket);
  const ida = num(d.IDA);
  const prize = Number.isInteger(ida) ? CONFIG.WHEEL[ida] : undefined;
  if (!me || !prize) return send(socket, 'ErAwH');
  if (now() < me.nextWheelAt) {
    return send(socket, 'WtAwH', { GM: me.gem, CO: me.coin, AWS: secondsLeft(me.nextWheelAt) });
  }
  me.coin += prize.coin || 0;
  me.gem += prize.gem || 0;
  me.nextWheelAt = now() + CONFIG.WHEEL_COOLDOWN_S * 1000;
  send(socket, 'OkAwH', { GM: me.gem, CO: me.coin, AWS: secondsLeft(me.nextWheelAt), IDA: ida });
}

// The client reports its gems after spending some.
function onUpdateGems(socket, d) {
  const me = meOf(socket);
  if (!me) return;
  me.gem = Math.max(0, Math.min(Math.trunc(num(d.GM)), me.gem));
  if (me.gem === 0) return send(socket, 'NGUP');
  send(socket, 'OKGUP', { GM: me.gem });
}

// Rows rank>user>av>os>ct>vipFlag>gw>gl>cup>score, best first.
function rankRows(list, scoreOf, limit) {
  return list
    .filter((u) => !isBanned(u))
    .sort((a, b) => scoreOf(b) - scoreOf(a) || b.cup - a.cup || a.name.localeCompare(b.name))
    .slice(0, limit)
    .map((u, i) => [i + 1, u.name, u.avatar, u.os, u.ct, vipFlag(u), u.gw, u.gl, u.cup, scoreOf(u)].join('>'));
}

// IDR 1 daily (cups won today), 2 province, 3 city, 4 country (cups), 5 yesterday's top 3.
function onRanks(socket, d) {
  const idr = Math.trunc(num(d.IDR));
  const all = [...users.values()];
  const today = dayKey(now());
  let rows;
  if (idr === 5) {
    const yesterday = dayKey(now() - 86400000);
    const won = (u) => u.dailyCups[yesterday] || 0;
    return send(socket, 'RNKAWD', { ALD: joinOrNone(rankRows(all.filter((u) => won(u) > 0), won, 3), '<') });
  }
  if (idr === 1) {
    const won = (u) => u.dailyCups[today] || 0;
    rows = rankRows(all.filter((u) => won(u) > 0), won, CONFIG.RANK_LIMIT);
  } else if (idr === 2) {
    rows = rankRows(all.filter((u) => u.os === text(d.OS)), (u) => u.cup, CONFIG.RANK_LIMIT);
  } else if (idr === 3) {
    rows = rankRows(all.filter((u) => u.os === text(d.OS) && u.ct === text(d.CT)), (u) => u.cup, CONFIG.RANK_LIMIT);
  } else if (idr === 4) {
    rows = rankRows(all, (u) => u.cup, CONFIG.RANK_LIMIT);
  } else {
    return send(socket, 'ErRnk');
  }
  send(socket, 'OkRnk', { IDR: idr, TMW: secondsToMidnight(), INF: joinOrNone(rows, '<') });
}

function onReadEvents(socket) {
  send(socket, 'OKEV', { INF: joinOrNone(CONFIG.EVENTS.map((e) => e.join('>')), '<') });
}

function onLastEvent(socket, d) {
  const me = meOf(socket);
  if (me) me.lastEventSeen = Math.trunc(num(d.EV));
}

const BACKUP_NUMBERS = ['CO', 'GM', 'LF', 'LV', 'CLV', 'Q3', 'Q4', 'Q5', 'Q6', 'Q7'];
const BACKUP_TEXTS = ['CDY', 'TR', 'FA', 'SK'];

function onBackup(socket, d) {
  const me = meOf(socket);
  if (!me) return send(socket, 'NTUPOF', { BCK: text(d.BCK) });
  const blob = {};
  for (const k of BACKUP_NUMBERS) blob[k] = intText(d[k]);
  for (const k of BACKUP_TEXTS) blob[k] = text(d[k]);
  me.backup = blob;
  send(socket, 'OKUPOF', { BCK: text(d.BCK) });
}

function onRestore(socket) {
  const me = meOf(socket);
  if (!me || !me.backup) return send(socket, 'NTRSOF');
  send(socket, 'OKRSOF', me.backup);
}

// ------------------------------------------------------------------------------------------------
// Wiring
// ------------------------------------------------------------------------------------------------

const handlers = {
  logusr: onLogin,
  regusr: onRegister,
  regusr2: onRegisterGuestComplete,
  regust: onRegisterGuest,
  ChPS: onChangePassword,
  recEml: onRecoveryEmail,
  ReLgUs: onRelogin,
  UpOC: onUpdateStateCity,
  GtQst: onGetQuestion,
  SvMt: onSaveMatch,
  DtSvGm: onStartGame,
  UpGmM: onUpdateGems,
  ReqFrAcN: onFriendRequestAnswer,
  ReqFr: makeFriendRequestHandler('insrtReFr'),
  ReqFr2: makeFriendRequestHandler('insrtReFr2'),
  DelReqFr: onCancelFriendRequest,
  DelFrid: onRemoveFriend,
  BlckFrid: onBlock,
  unBlck: onUnblock,
  ReqMt: makeMatchRequestHandler('insrtReMt'),
  ReqMt2: makeMatchRequestHandler('insrtReMt2'),
  ReqMt3: makeMatchRequestHandler('insrtReMt3'),
  stReqMt: onMatchRequestAnswer,
  SrchUsFr: onSearchUsers,
  RandMtch: onRandomMatch,
  RedAv: onReadAvatars,
  RepCht: onReportChat,
  UpDTOf: onBackup,
  RsDTOf: onRestore,
  RTCh: onRated,
  VdGC: onVideoReward,
  RdEv: onReadEvents,
  UpLEv: onLastEvent,
  GtPrf: onProfile,
  BuyCG: onBuy,
  AwHu: onWheelAward,
  GtRnk: onRanks,
  BuAv: onBuyAvatar,
  StAv: onSetAvatar,
  GtCht: onGetChat,
  SnCht: onSendChat,
  UpLMs: onLastReadMessage,
};

// A request carries one JSON object (a JSON text is accepted too).
function requestData(data) {
  if (typeof data === 'string') {
    try { return JSON.parse(data) || {}; } catch (e) { return {}; }
  }
  return data && typeof data === 'object' ? data : {};
}

const httpServer = http.createServer();
const io = new Server(httpServer, { allowEIO3: true });

io.on('connection', (socket) => {
  // Handled as each packet arrives: socket.io drops a plain listener's packet when the client's
  // disconnect comes in the same tick, so a request sent just before leaving would be lost.
  socket.onAny((event, data) => {
    if (!Object.hasOwn(handlers, event)) return;
    const handler = handlers[event];
    const d = requestData(data);
    if (process.env.DEBUG_SERVER) console.log('<-', socket.data.uid || '-', event, JSON.stringify(d));
    try {
      handler(socket, d);
    } catch (err) {
      console.error(`error in ${event}:`, err);
    }
  });
  socket.on('disconnect', () => {
    if (socket.data.uid && online.get(socket.data.uid) === socket) online.delete(socket.data.uid);
  });
  send(socket, 'connected', {
    NT3: CONFIG.NT3, NT4: CONFIG.NT4, NT5: CONFIG.NT5, VR: CONFIG.VR,
    R1: CONFIG.R1, R2: CONFIG.R2, R3: CONFIG.R3, TS: now(), SV: CONFIG.SV,
  });
});

const PORT = Number(process.env.PORT || 3000);
httpServer.listen(PORT, () => {
  console.log(`server listening on ${httpServer.address().port}`);
});
